// Stands in for the COM objects that Visual Studio hands out through EnvDTE: a proxy that answers an
// EnvDTE interface with the public members of the same names on a plain class of this stand-in.
// A member the class lacks throws NotSupportedException, as the stand-in only has what the toolbox
// manager calls.
using System;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace VisualStudioStandIn
{
    sealed class ComStandIn : RealProxy, IRemotingTypeInfo
    {
        readonly object target;

        ComStandIn(Type type, object target) : base(type) { this.target = target; }

        internal static object For(Type type, object target) => new ComStandIn(type, target).GetTransparentProxy();

        public string TypeName { get; set; }

        public bool CanCastTo(Type type, object o) => type.IsAssignableFrom(GetProxiedType());

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            if (call.MethodName == "Equals" && call.MethodBase.DeclaringType == typeof(object))
                // a COM object equals only itself, i.e. this proxy
                return new ReturnMessage(ReferenceEquals(call.Args[0], GetTransparentProxy()), null, 0, call.LogicalCallContext, call);
            MethodInfo method = target.GetType().GetMethod(call.MethodName, BindingFlags.Public | BindingFlags.Instance);
            if (method == null)
                return new ReturnMessage(new NotSupportedException(call.MethodName + " is not in the Visual Studio stand-in."), call);
            try
            {
                return new ReturnMessage(method.Invoke(target, call.Args), null, 0, call.LogicalCallContext, call);
            }
            catch (TargetInvocationException e)
            {
                return new ReturnMessage(e.InnerException, call);
            }
        }
    }
}
