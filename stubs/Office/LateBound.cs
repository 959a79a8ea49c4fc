// Plain stand-in for Office/VSTO (stubs/Office, named in the README): the late-bound call forms
// that Office's COM objects accept through `dynamic` and a .NET class cannot declare, such as a
// property called like a method (ActiveSheet.Range("A1")) or a name in another case
// (ActiveSheet.range["A2", "G3"]). C#'s own binding of the public members always comes first.
using System.Dynamic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Excel;

[assembly: InternalsVisibleTo("OfficeHost")]

namespace OfficeStandIn
{
    public abstract class LateBoundObject : DynamicObject
    {
        protected virtual object Member(string name)
        {
            PropertyInfo property = GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            return property == null || property.GetIndexParameters().Length > 0 ? Missing.Value : property.GetValue(this);
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = Member(binder.Name);
            return result != Missing.Value;
        }

        // A range property called with arguments reads the range at those arguments.
        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            result = Member(binder.Name) is Range range && args.Length > 0 && args.Length < 3
                ? range[args[0], args.Length > 1 ? args[1] : null]
                : null;
            return result != null;
        }

        internal static bool IsMissing(object value) => value == null || value is Missing;
    }
}
