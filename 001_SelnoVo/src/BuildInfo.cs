// The build's own date, stamped into the assembly when it is built (SelnoVo.csproj writes it as the assembly metadata
// "BuildDate").
using System.Reflection;

internal static class BuildInfo
{
    internal static string BuildDate
    {
        get
        {
            foreach (AssemblyMetadataAttribute attribute in typeof(BuildInfo).Assembly.GetCustomAttributes(typeof(AssemblyMetadataAttribute), false))
            {
                if (attribute.Key == "BuildDate")
                {
                    return attribute.Value;
                }
            }
            return null;
        }
    }
}
