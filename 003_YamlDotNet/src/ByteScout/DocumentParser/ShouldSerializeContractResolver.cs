using System;
using System.Collections.Generic;
using System.Linq;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.TypeInspectors;

namespace ByteScout.DocumentParser
{
    /// <summary>
    /// YAML type inspector that leaves out a property whose ShouldSerialize&lt;Name&gt;() answers false.
    /// The inner inspector may already have renamed the property (camel case), so the method name is
    /// matched without regard to case.
    /// </summary>
    internal class ShouldSerializeContractResolver : TypeInspectorSkeleton
    {
        private readonly ITypeInspector innerTypeInspector;

        public ShouldSerializeContractResolver(ITypeInspector innerTypeInspector)
        {
            this.innerTypeInspector = innerTypeInspector;
        }

        public override IEnumerable<IPropertyDescriptor> GetProperties(Type type, object container)
        {
            return innerTypeInspector.GetProperties(type, container).Where(property =>
            {
                var method = type.GetMethods().FirstOrDefault(m => m.ReturnType == typeof(bool) && m.GetParameters().Length == 0
                    && string.Equals(m.Name, "ShouldSerialize" + property.Name, StringComparison.OrdinalIgnoreCase));
                return method == null || (bool)method.Invoke(container, null);
            });
        }
    }
}
