// Stand-in for WebActivator: runs the methods that this assembly names with
// PreApplicationStartMethodAttribute before the application starts.
using System;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivator.ActivationManager), "Run")]

namespace WebActivator
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class PreApplicationStartMethodAttribute : Attribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName)
        {
            Type = type;
            MethodName = methodName;
        }

        public Type Type { get; private set; }
        public string MethodName { get; private set; }
    }

    public static class ActivationManager
    {
        public static void Run()
        {
            // Scans only this assembly's attributes, whereas WebActivator scans every assembly in
            // the application's bin folder.
            foreach (PreApplicationStartMethodAttribute a in typeof(ActivationManager).Assembly.GetCustomAttributes(typeof(PreApplicationStartMethodAttribute), false))
                a.Type.GetMethod(a.MethodName).Invoke(null, null);
        }
    }
}
