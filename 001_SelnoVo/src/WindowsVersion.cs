using System;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Operating system information class.
/// Gets the operating system product type and version for this process.
/// </summary>
internal static class WindowsVersion
{
    #region WinAPI GetProductInfo Constants Declaration
    /// <summary>  
    /// <para>Undefined</para>
    /// </summary> 
    const int PRODUCT_UNDEFINED = 0x00000000;
    /// <summary>  
    /// <para>Ultimate Edition</para>
    /// </summary> 
    const int PRODUCT_ULTIMATE = 0x00000001;
    /// <summary>  
    /// <para>Home Basic Edition</para>
    /// </summary> 
    const int PRODUCT_HOME_BASIC = 0x00000002;
    /// <summary>  
    /// <para>Home Premium Edition</para>
    /// </summary> 
    const int PRODUCT_HOME_PREMIUM = 0x00000003;
    /// <summary>  
    /// <para>Enterprise Edition</para>
    /// </summary> 
    const int PRODUCT_ENTERPRISE = 0x00000004;
    /// <summary>  
    /// <para>Home Basic N Edition</para>
    /// </summary> 
    const int PRODUCT_HOME_BASIC_N = 0x00000005;
    /// <summary>  
    /// <para>Business Edition</para>
    /// </summary> 
    const int PRODUCT_BUSINESS = 0x00000006;
    /// <summary>  
    /// <para>Server Standard Edition</para>
    /// </summary> 
    const int PRODUCT_STANDARD_SERVER = 0x00000007;
    /// <summary>  
    /// <para>Server Datacenter Edition (full installation)</para>
    /// </summary> 
    const int PRODUCT_DATACENTER_SERVER = 0x00000008;
    /// <summary>  
    /// <para>Small Business Server</para>
    /// </summary> 
    const int PRODUCT_SMALLBUSINESS_SERVER = 0x00000009;
    /// <summary>  
    /// <para>Server Enterprise Edition</para>
    /// </summary> 
    const int PRODUCT_ENTERPRISE_SERVER = 0x0000000A;
    /// <summary>  
    /// <para>Starter Edition</para>
    /// </summary> 
    const int PRODUCT_STARTER = 0x0000000B;
    /// <summary>  
    /// <para>Server Datacenter Edition (core installation)</para>
    /// </summary> 
    const int PRODUCT_DATACENTER_SERVER_CORE = 0x0000000C;
    /// <summary>  
    /// <para>Server Standard Edition (core installation)</para>
    /// </summary> 
    const int PRODUCT_STANDARD_SERVER_CORE = 0x0000000D;
    /// <summary>  
    /// <para>Server Enterprise Edition (core installation)</para>
    /// </summary> 
    const int PRODUCT_ENTERPRISE_SERVER_CORE = 0x0000000E;
    /// <summary>  
    /// <para>Server Enterprise Edition for Itanium-based Systems</para>
    /// </summary> 
    const int PRODUCT_ENTERPRISE_SERVER_IA64 = 0x0000000F;
    /// <summary>  
    /// <para>Business N Edition</para>
    /// </summary> 
    const int PRODUCT_BUSINESS_N = 0x00000010;
    /// <summary>  
    /// <para>Web Server Edition</para>
    /// </summary> 
    const int PRODUCT_WEB_SERVER = 0x00000011;
    /// <summary>  
    /// <para>Cluster Server Edition</para>
    /// </summary> 
    const int PRODUCT_CLUSTER_SERVER = 0x00000012;
    /// <summary>  
    /// <para>Home Server Edition</para>
    /// </summary> 
    const int PRODUCT_HOME_SERVER = 0x00000013;
    /// <summary>  
    /// <para>Storage Express Server Edition</para>
    /// </summary> 
    const int PRODUCT_STORAGE_EXPRESS_SERVER = 0x00000014;
    /// <summary>  
    /// <para>Storage Standard Server Edition</para>
    /// </summary> 
    const int PRODUCT_STORAGE_STANDARD_SERVER = 0x00000015;
    /// <summary>  
    /// <para>Storage Workgroup Server Edition</para>
    /// </summary> 
    const int PRODUCT_STORAGE_WORKGROUP_SERVER = 0x00000016;
    /// <summary>  
    /// <para>Storage Enterprise Server Edition</para>
    /// </summary> 
    const int PRODUCT_STORAGE_ENTERPRISE_SERVER = 0x00000017;
    /// <summary>  
    /// <para>Server 2008 for Windows Essential Server Solutions</para>
    /// </summary> 
    const int PRODUCT_SERVER_FOR_SMALLBUSINESS = 0x00000018;
    /// <summary>  
    /// <para>Small Business Server Premium Edition</para>
    /// </summary> 
    const int PRODUCT_SMALLBUSINESS_SERVER_PREMIUM = 0x00000019;
    /// <summary>  
    /// <para>Home Premium N Edition</para>
    /// </summary> 
    const int PRODUCT_HOME_PREMIUM_N = 0x0000001A;
    /// <summary>  
    /// <para>Enterprise N Edition</para>
    /// </summary> 
    const int PRODUCT_ENTERPRISE_N = 0x0000001B;
    /// <summary>  
    /// <para>Ultimate N Edition</para>
    /// </summary> 
    const int PRODUCT_ULTIMATE_N = 0x0000001C;
    /// <summary>  
    /// <para>Web Server Edition (core installation)</para>
    /// </summary> 
    const int PRODUCT_WEB_SERVER_CORE = 0x0000001D;
    /// <summary>  
    /// <para>Essential Business Server Management Server</para>
    /// </summary> 
    const int PRODUCT_MEDIUMBUSINESS_SERVER_MANAGEMENT = 0x0000001E;
    /// <summary>  
    /// <para>Essential Business Server Security Server</para>
    /// </summary> 
    const int PRODUCT_MEDIUMBUSINESS_SERVER_SECURITY = 0x0000001F;
    /// <summary>  
    /// <para>Essential Business Server Messaging Server</para>
    /// </summary> 
    const int PRODUCT_MEDIUMBUSINESS_SERVER_MESSAGING = 0x00000020;
    /// <summary>  
    /// <para>Server 2008 without Hyper-V for Windows Essential Server Solutions</para>
    /// </summary> 
    const int PRODUCT_SERVER_FOR_SMALLBUSINESS_V = 0x00000023;
    /// <summary>  
    /// <para>Server Standard Edition without Hyper-V</para>
    /// </summary> 
    const int PRODUCT_STANDARD_SERVER_V = 0x00000024;
    /// <summary>  
    /// <para>Server Enterprise Edition without Hyper-V</para>
    /// </summary> 
    const int PRODUCT_ENTERPRISE_SERVER_V = 0x00000026;
    /// <summary>  
    /// <para>Server Standard Edition without Hyper-V (core installation)</para>
    /// </summary> 
    const int PRODUCT_STANDARD_SERVER_CORE_V = 0x00000028;
    /// <summary>  
    /// <para>Server Enterprise Edition without Hyper-V (core installation)</para>
    /// </summary> 
    const int PRODUCT_ENTERPRISE_SERVER_CORE_V = 0x00000029;
    /// <summary>  
    /// <para>Microsoft Hyper-V Server</para>
    /// </summary> 
    const int PRODUCT_HYPERV = 0x0000002A;
    #endregion
    #region WinAPI GetProductInfo Declaration
    /// <summary>   
    /// Retrieves the product type for the operating system on the local computer.
    /// </summary>
    /// <param name="osMajorVersion">   The operating system major version. </param>
    /// <param name="osMinVersion">     The operating system minor version. </param>
    /// <param name="spMajorVersion">   The major version of the service pack installed on the operating system. </param>
    /// <param name="spMinVersion">     The minor version of the service pack installed on the operating system. </param>
    /// <param name="retProductType">   [out] The product type identifier of the operating system. </param>
    /// <returns>   True if it succeeds, false if it fails. </returns>
    [DllImport("kernel32", CharSet = CharSet.Auto)]
    internal static extern Boolean GetProductInfo(
      int osMajorVersion,
      int osMinVersion,
      int spMajorVersion,
      int spMinVersion,
      out int retProductType);

    [StructLayout(LayoutKind.Sequential)]
    struct OsVersionInfo
    {
        public int dwOSVersionInfoSize;
        public int dwMajorVersion;
        public int dwMinorVersion;
        public int dwBuildNumber;
        public int dwPlatformId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string csdVersion;
        public short wServicePackMajor;
        public short wServicePackMinor;
        public short wSuiteMask;
        public byte wProductType;
        public byte wReserved;
    }
    /// <summary>   
    /// Retrieves detailed information about the operating system.
    /// </summary>
    /// <param name="osInfo">   [in,out] Information describing the operating system. </param>
    /// <returns>   True if it succeeds, false if it fails. </returns>
    [DllImport("kernel32.dll")]
    static extern bool GetVersionEx(ref OsVersionInfo osInfo);
    #endregion
    #region Environment Variables
    /// <summary>   
    /// Check the Environmental variables and system files to determine the ProductType.
    /// </summary>
    /// <returns>   The product type. </returns>
    public static PlatformKind DetectPlatform()
    {
        #region Check for Windows Server Role Directory Services
        String osType = System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");

        if (!String.IsNullOrEmpty(osType))
        {
            if (osType.Contains("64") && Directory.Exists(osType))
                return PlatformKind.ProductTypeServer;
        }
        #endregion
        #region Check for Windows Server Not Domain Controller type
        string productType = Environment.ExpandEnvironmentVariables(@"%systemroot%\system32\ProductOptions.xml");
        if (File.Exists(productType))
        {
            if (File.ReadAllText(productType).StartsWith("<?xml version=\"1.0\"?><Options><OptionValue name=\"ProductType\">ServerNT</Options>", StringComparison.OrdinalIgnoreCase))
            {
                return PlatformKind.ProductTypeNotDomainController;
            }
            return PlatformKind.ProductTypeDesktop;
        }
        #endregion
        #region Check for Windows Server Professional type
        if (File.Exists(Environment.ExpandEnvironmentVariables(@"%systemroot%\system32\notepad.exe")))
            return PlatformKind.ProductTypeWorkstation;
        #endregion
        #region Default to Desktop Type
        return PlatformKind.ProductTypeDesktop;
        #endregion
    }
    #endregion

    #region Environment OS Information
    /// <summary>
    /// Gets whether the operating system is a server or domain controller.
    /// </summary>
    public static bool IsServer
    {
        get
        {
            var platform = DetectPlatform();
            if (platform == PlatformKind.ProductTypeNotDomainController)
                return true;
            if (platform == PlatformKind.ProductTypeWorkstation)
                return false;

            var osInfo = new OsVersionInfo();
            osInfo.dwOSVersionInfoSize = Marshal.SizeOf(typeof(OsVersionInfo));
            if (!GetVersionEx(ref osInfo))
                return true;

            return osInfo.wProductType == VER_NT_SERVER || osInfo.wProductType == VER_NT_DOMAIN_CONTROLLER;
        }
    }

    /// <summary>
    /// Gets the installed service pack text.
    /// </summary>
    public static string ServicePack
    {
        get
        {
            string servicePack = String.Empty;
            var osInfo = new OsVersionInfo();
            osInfo.dwOSVersionInfoSize = Marshal.SizeOf(typeof(OsVersionInfo));
            if (GetVersionEx(ref osInfo))
                servicePack = osInfo.csdVersion;
            return servicePack;
        }
    }

    /// <summary>
    /// Gets the build number from the OS version.
    /// </summary>
    public static int Build
    {
        get
        {
            return Environment.OSVersion.Version.Build;
        }
    }

    /// <summary>
    /// Returns the String OS version.
    /// </summary>
    public static string VersionString
    {
        get
        {
            return Environment.OSVersion.Version.ToString();
        }
    }

    public static Version Version
    {
        get
        {
            return Environment.OSVersion.Version;
        }
    }

    /// <summary>
    /// Gets the version major number from the OS version.
    /// </summary>
    public static int Major
    {
        get
        {
            return Environment.OSVersion.Version.Major;
        }
    }

    /// <summary>
    /// Gets the version minor number from OS version.
    /// </summary>
    public static int Minor
    {
        get
        {
            return Environment.OSVersion.Version.Minor;
        }
    }

    /// <summary>
    /// Gets the revision number from the OS version.
    /// </summary>
    public static int Revision
    {
        get
        {
            return Environment.OSVersion.Version.Revision;
        }
    }
    #endregion
    #region Environment Constants
    // used by IsServer
    /// <summary>
    /// Windows Workstation
    /// </summary>
    const int VER_NT_WORKSTATION = 1;
    /// <summary>
    /// Windows Domain Controller
    /// </summary>
    const int VER_NT_DOMAIN_CONTROLLER = 2;
    /// <summary>
    /// Windows Server
    /// </summary>
    const int VER_NT_SERVER = 3;

    // suite masks
    const int VER_SUITE_SMALLBUSINESS = 0x00000001;
    const int VER_SUITE_ENTERPRISE = 0x00000002;
    const int VER_SUITE_TERMINAL = 0x00000010;
    const int VER_SUITE_DATACENTER = 0x00000080;
    const int VER_SUITE_SINGLEUSERTS = 0x00000100;
    const int VER_SUITE_PERSONAL = 0x00000200;
    const int VER_SUITE_BLADE = 0x00000400;
    #endregion

    /// <summary>
    /// Product Type (desktop, server.)
    /// </summary>
    public enum PlatformKind
    {
        /// <summary>
        /// Desktop Type OS.
        /// </summary>
        ProductTypeDesktop = 0,
        /// <summary>
        /// Server Directory Services OS.
        /// </summary>
        ProductTypeServer = 1,
        /// <summary>
        /// Server optional product (Terminal, DHCP Server) OS.
        /// </summary>
        ProductTypeNotDomainController = 2,
        /// <summary>
        /// Workstation OS.
        /// </summary>
        ProductTypeWorkstation = 3
    }
}
