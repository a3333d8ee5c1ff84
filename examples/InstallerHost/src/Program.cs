// Example host for the installers (005, 016): Mono's installutil does not hand an installer its
// parameters, so this does InstallUtil's part: it loads the assembly, sets the parameters on each
// [RunInstaller(true)] installer and calls Install, then Commit.
// Usage: mono InstallerHost.exe ASSEMBLY /name=value ...
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Linq;
using System.Reflection;

class Program
{
    static int Main(string[] args)
    {
        var assembly = Assembly.LoadFrom(args[0]);
        var installers = assembly.GetTypes().Where(t => typeof(Installer).IsAssignableFrom(t)
            && t.GetCustomAttributes(typeof(RunInstallerAttribute), false).Cast<RunInstallerAttribute>().Any(a => a.RunInstaller));
        foreach (var type in installers)
        {
            var installer = (Installer)Activator.CreateInstance(type);
            // Mono's InstallContext keeps the leading / in a name and lowercases the values: set
            // each parameter as given.
            installer.Context = new InstallContext();
            foreach (var pair in args.Skip(1).Select(a => a.TrimStart('/', '-').Split(new[] { '=' }, 2)))
                installer.Context.Parameters[pair[0]] = pair.Length > 1 ? pair[1] : "";
            var state = new Hashtable();
            installer.Install(state);
            installer.Commit(state);
            Console.WriteLine(type.FullName + ": installed and committed");
        }
        return 0;
    }
}
