// Stand-in for the phone platform of Xamarin.Forms (like Forms.Init and the app's activity on Android):
// Init sets Device.PlatformServices, Device.Info and the ISystemResourcesProvider, and makes the calling
// thread the main thread; Run shows an Application on the text screen and reads commands until quit or
// the end of the input, then sends it to sleep. The commands background and foreground leave the app and
// come back to it, as the home button and the app switcher do: the head's Paused and Resumed handlers run
// (an activity's OnPause and OnResume), and the app is sent to sleep or resumed. Tests drive the same
// screen with Execute and RunUntilIdle.
using System;
using System.IO;
using System.Threading;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Headless
{
    public static class HeadlessPlatform
    {
        static MainLoop loop;

        internal static TextScreen Screen { get; private set; }

        public static event EventHandler Paused;

        public static event EventHandler Resumed;

        // Sets up the platform (once) and makes the calling thread its main thread, with the loop's
        // SynchronizationContext; the screen starts afresh and prints to output (standard output if null).
        public static void Init(TextWriter output = null)
        {
            if (loop == null)
            {
                loop = new MainLoop();
                Screen = new TextScreen(loop);
                Device.PlatformServices = new HeadlessPlatformServices(loop);
                Device.Info = new HeadlessDeviceInfo();
                Device.SetIdiom(TargetIdiom.Phone);
                DependencyService.RegisterSingleton<ISystemResourcesProvider>(new HeadlessSystemResourcesProvider());
                DependencyService.RegisterSingleton<IDeserializer>(new HeadlessPropertiesStore());
                Screen.SubscribeDialogs();
            }
            loop.Thread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(loop.Context);
            Screen.Reset(output ?? Console.Out);
        }

        // Starts the application and runs the main loop, one command per input line, until `quit`, the
        // application quits, or the input ends.
        public static void Run(Application app, TextReader input)
        {
            Application.SetCurrentApplication(app);
            app.SendStart();
            var echo = input != Console.In || Console.IsInputRedirected;
            var reader = new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null)
                    loop.PostLine(line);
                loop.PostLine(null);
            }) { IsBackground = true, Name = "headless input" };
            reader.Start();
            Screen.RunUntilIdle();
            while (!Screen.Quitting)
            {
                if (loop.TryTakeLine(out var line))
                {
                    if (line == null)
                        break;
                    if (echo)
                        Screen.Print("> " + line);
                    Screen.Execute(line);
                    continue;
                }
                loop.Wait(DateTime.MaxValue, true);
                Screen.RunUntilIdle();
            }
            // The app goes away as on a phone: it is sent to sleep, which saves its properties.
            app.SendSleep();
            Screen.RunUntilIdle();
        }

        internal static void SendBackground()
        {
            Paused?.Invoke(null, EventArgs.Empty);
            Application.Current?.SendSleep();
        }

        internal static void SendForeground()
        {
            Application.Current?.SendResume();
            Resumed?.Invoke(null, EventArgs.Empty);
        }

        // Runs one command line (or an open alert's answer), then the loop until idle; false once quitting.
        public static bool Execute(string line) => Screen.Execute(line);

        // Runs posted work and due timers until none is left, then prints what the screen owes.
        public static void RunUntilIdle() => Screen.RunUntilIdle();
    }
}
