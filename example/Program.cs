// Stand-in for Setup (Windows Installer), which is Windows-only and not rebuilt: it creates the
// installer, fills Context.Parameters from Key=Value arguments and raises the job's hook, as Setup would.
using System.Collections;
using System.Configuration.Install;
using System.Reflection;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Runs "install" (OnCommitted) or "uninstall" (OnBeforeUninstall) with the given parameters.
        /// </summary>
        public static void Main(string[] args)
        {
            InstallerHelper.Installer installer = new InstallerHelper.Installer();
            installer.Context = new InstallContext();
            for (int i = 1; i < args.Length; i++)
            {
                int split = args[i].IndexOf('=');
                installer.Context.Parameters[args[i].Substring(0, split)] = args[i].Substring(split + 1);
            }
            string hook = args[0] == "install" ? "OnCommitted" : "OnBeforeUninstall";
            MethodInfo method = typeof(Installer).GetMethod(hook, BindingFlags.Instance | BindingFlags.NonPublic);
            try
            {
                method.Invoke(installer, new object[] { new Hashtable() });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }
    }
}
