/*
 * Entry point that runs the API as a Windows service when there are no arguments, or as a console
 * app when the first argument is DEBUG in any letter case. Any other argument only runs the setup.
 * That setup hooks assembly resolution for module and log-sink DLLs under Modules, and routes
 * console close, logoff, shutdown and unhandled exceptions into CleanUpBeforeShutdown. Cleanup
 * reads the static _container and _hostingService that console mode sets.
 */
namespace PrilaDex.WebAPI;

using Core.Interfaces;
using HMFConnection.Interfaces;
using ITGConnection.Interfaces;
using Microsoft.Extensions.Logging;
using Services;
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Unity;
using System.Linq;
using System.IO;

public class Program
{
    #region shutdown handler

    private delegate bool ConsoleCtrlDelegate(CtrlTypes ctrlType);

    private enum CtrlTypes
    {
        CTRL_C_EVENT = 0,
        CTRL_BREAK_EVENT = 1,
        CTRL_CLOSE_EVENT = 2,
        CTRL_LOGOFF_EVENT = 5,
        CTRL_SHUTDOWN_EVENT = 6
    }

    [DllImport("Kernel32", EntryPoint = "SetConsoleCtrlHandler")]
    private static extern bool SetConsoleCtrlHandler(ConsoleCtrlDelegate handler, bool add);

    #endregion shutdown handler

    /// <summary>
    /// Kept in a static field so that the delegate handed to native code is not garbage collected
    /// while the handler stays registered.
    /// </summary>
    private static readonly ConsoleCtrlDelegate _consoleCtrlHandler = ConsoleCtrlCheck;
    private static AppHosting _hostingService;
    private static IUnityContainer _container;

    // https://docs.microsoft.com/en-us/dotnet/framework/windows-services/walkthrough-creating-a-windows-service-application-in-the-component-designer
    private static bool ConsoleCtrlCheck(CtrlTypes ctrlType)
    {
        // CtrlTypes.CTRL_CLOSE_EVENT: Kliknięcie krzyżyka w celu zamknięcia aplikacji konsolowej
        if (ctrlType is CtrlTypes.CTRL_CLOSE_EVENT or CtrlTypes.CTRL_SHUTDOWN_EVENT or CtrlTypes.CTRL_LOGOFF_EVENT)
        {
            CleanUpBeforeShutdown();
        }

        // Returning true marks every event as handled, so Ctrl+C and Ctrl+Break skip cleanup and
        // are not passed on to the default handler that would end the process.
        return true;
    }

    public static void Main(string[] args)
    {
        // The module handler is attached first, so it is asked before the log-sink handler.
        AppDomain.CurrentDomain.AssemblyResolve += LorvomexDomainWebApiModules_AssemblyResolve;
        AppDomain.CurrentDomain.AssemblyResolve += SerilogSinks_AssemblyResolve;
        SetConsoleCtrlHandler(_consoleCtrlHandler, true);
        AppDomain.CurrentDomain.UnhandledException += delegate
        {
            CleanUpBeforeShutdown();
        };

        // Uruchomienie serwisu ze SCM-u
        if (args.Length == 0)
        {
            System.ServiceProcess.ServiceBase.Run(new WindowsService.SageWebAPI());
        }

        // Uruchomienie aplikacji w trybie konsolowym
        else if (string.Equals(args[0], "DEBUG", StringComparison.InvariantCultureIgnoreCase))
        {
            RunInDebugMode();
        }
    }

    private static void RunInDebugMode()
    {
        try
        {
            _container = UnityConfig.CreateUnityContainer(debug: true);

            var logger = _container.Resolve<ILogger>();

            _hostingService = new AppHosting();
            _hostingService.Initialize(_container);
            _hostingService.Start();
        }
        catch (Exception)
        {
            Console.WriteLine("W związku z wystąpieniem nieoczekiwanego błędu, procesy uruchomione w tle należy zakończyć ręcznie");
        }
        finally
        {
            Console.WriteLine("Naciśnij dowolny klawisz, aby zamknąć aplikację");
            // The key press ends the debug session whether startup succeeded or failed, and
            // cleanup runs only after it.
            Console.ReadKey();

            CleanUpBeforeShutdown();
        }
    }

    private static void CleanUpBeforeShutdown()
    {
        if (_container?.IsRegistered<IJobSchedulerExt>() != true) return; // start przerwany przed ConfigureWebApi: w tle nic nie działa
        _container?.Resolve<IJobSchedulerExt>()?.Stop();
        var schedulerAsync = _container?.Resolve<IJobSchedulerAsync>();
        if (schedulerAsync != null)
        {
            // StopAsync is started on the thread pool and not awaited, so cleanup moves on without
            // waiting for it to finish.
            Task.Run(async () => await schedulerAsync.StopAsync().ConfigureAwait(false));
        }
        var commonSettings = _container?.Resolve<ICommonSettingsProvider>();
        // Each connection pool is closed only when its matching run flag in settings is on.
        if (commonSettings?.HMF_Run == true)
        {
            _container?.Resolve<IHmfConnectionPool>()?.CloseAll();
        }

        if (commonSettings?.FKF_Run == true)
        {
            _container?.Resolve<IItgConnectionPool>()?.CloseAll();
        }

        _hostingService?.Stop();
        // Only the module resolver is removed, and the log-sink handler stays attached.
        AppDomain.CurrentDomain.AssemblyResolve -= LorvomexDomainWebApiModules_AssemblyResolve;
    }

    /// <summary>
    /// Klasy zawarte w tych assemblach potrafią wykorzystywać wbudowany w .NET Resolver.
    /// </summary>
    private static Assembly LorvomexDomainWebApiModules_AssemblyResolve(object sender, ResolveEventArgs args)
    {
        var appDomain = sender as AppDomain;
        var asm = appDomain.GetAssemblies().FirstOrDefault(x => x.FullName == args.Name);
        if (asm != null)
        {
            return asm;
        }

        var sageAsmNameChains = new string[]
        {
            "Lorvomex", "Sage",
        };
        var lorvomexAsmNameChains = new string[]
        {
            "Module", "Interface"
        };

        string[] nameChain = args.Name.Split(separator: new char[] { '.' });

        var workingDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Modules");

        if (nameChain.Length == 0
            || !sageAsmNameChains.Contains(nameChain[0])
            || !lorvomexAsmNameChains.Any(x => nameChain.Contains(x)))
        {
            return null;
        }

        // The simple name before the first comma becomes the file name, so "A.WebAPI.Module.B,
        // Version=..." gives "A.WebAPI.Module.B.dll", which is searched for in every subfolder of
        // Modules.
        var fileName = args.Name.Split(separator: new char[] { ',' })[0] + ".dll";
        var filesMatching = Directory.GetFiles(workingDirectory, fileName, SearchOption.AllDirectories);
        if (filesMatching == null || filesMatching.Length == 0)
        {
            return null;
        }

        foreach (var file in filesMatching)
        {
            // Each candidate is loaded before its full name can be compared, and only an exact
            // match, version included, is returned.
            var currentAssembly = Assembly.LoadFrom(file);
            if (currentAssembly.FullName == args.Name)
            {
                return currentAssembly;
            }
        }

        return null;
    }

    /// <summary>
    /// Metoda taka sama jak wyżej, ale ta ładuje wszystkie Serilogowe 'Sinki', z "Modules\LogSinks"
    /// </summary>
    private static Assembly SerilogSinks_AssemblyResolve(object sender, ResolveEventArgs args)
    {
        var logSinksDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Modules", "LogSinks");
        if (Directory.Exists(logSinksDirectory) == false)
        {
            Directory.CreateDirectory(logSinksDirectory);
        }

        // No name filter runs first, so this handler is asked about any unresolved assembly. Each
        // top-level DLL in the folder is loaded in turn until one's full name matches.
        foreach (var file in Directory.GetFiles(logSinksDirectory, "*.dll"))
        {
            Assembly currentAssembly = Assembly.LoadFrom(file);
            if (currentAssembly.FullName == args.Name)
            {
                return currentAssembly;
            }
        }

        return null;
    }
}
