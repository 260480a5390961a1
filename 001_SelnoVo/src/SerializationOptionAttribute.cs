using System;

// How a member is written to JSON; brki = SerializeMode.IgnoreNull leaves a null member out.
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
internal sealed class SerializationOptionAttribute : Attribute
{
    public SerializeMode brki { get; set; }
}

internal enum SerializeMode
{
    Include,
    IgnoreNull,
}
