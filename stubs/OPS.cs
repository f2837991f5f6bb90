// Stand-in for the attribute of the OPS obfuscator (OPS.Obfuscator.Attribute): it only records a cause.
using System;

namespace OPS.Obfuscator.Attribute
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class NotObfuscatedCauseAttribute : System.Attribute
    {
        public NotObfuscatedCauseAttribute(string cause)
        {
        }
    }
}
