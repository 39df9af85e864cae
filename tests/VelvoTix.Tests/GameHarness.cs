using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using VelvoTix;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace VelvoTix.Tests
{
    /// <summary>
    /// A virtual SDL game controller, made through the SDL library MonoGame itself loaded, so
    /// GamePad.GetState reports it as a real pad.
    /// </summary>
    public static class VirtualPad
    {
        public const int A = 0, B = 1, X = 2, Y = 3, Back = 4, Start = 6, LB = 9, RB = 10,
            Up = 11, Down = 12, Left = 13, Right = 14;
        public const int LeftX = 0, LeftY = 1, LT = 4, RT = 5;

        delegate int AttachVirtual(int type, int axes, int buttons, int hats);
        delegate IntPtr Open(int index);
        delegate int SetButton(IntPtr joystick, int button, byte value);
        delegate int SetAxis(IntPtr joystick, int axis, short value);
        delegate int Detach(int index);

        static SetButton setButton;
        static SetAxis setAxis;
        static IntPtr joystick, library;
        static int deviceIndex;

        static T Export<T>(IntPtr lib, string name)
        {
            return Marshal.GetDelegateForFunctionPointer<T>(NativeLibrary.GetExport(lib, name));
        }

        /// <summary>Plugs a new pad in; SDL must be running (a Game has been constructed).</summary>
        public static void Attach()
        {
            string path = File.ReadAllLines("/proc/self/maps")
                .Select(l => l.Split(' ').Last())
                .First(p => p.Contains("libSDL2-2.0.so"));
            IntPtr lib = library = NativeLibrary.Load(path);
            deviceIndex = Export<AttachVirtual>(lib, "SDL_JoystickAttachVirtual")(1, 6, 15, 0);
            joystick = Export<Open>(lib, "SDL_JoystickOpen")(deviceIndex);
            setButton = Export<SetButton>(lib, "SDL_JoystickSetVirtualButton");
            setAxis = Export<SetAxis>(lib, "SDL_JoystickSetVirtualAxis");
        }

        /// <summary>Unplugs the pad.</summary>
        public static void Unplug()
        {
            Export<Detach>(library, "SDL_JoystickDetachVirtual")(deviceIndex);
        }

        public static void Button(int button, bool down)
        {
            setButton(joystick, button, (byte)(down ? 1 : 0));
        }

        public static void Axis(int axis, short value)
        {
            setAxis(joystick, axis, value);
        }
    }

    /// <summary>
    /// Runs the game the way Program.Main builds it, one frame at a time with 30 ms frames, so a
    /// test can fast-forward game time. Each harness has its own storage folder.
    /// </summary>
    public sealed class GameHarness : IDisposable
    {
        public readonly GameStart Game;
        public readonly string StorageRoot;
        public TimeSpan Total;
        readonly object platform;
        readonly MethodInfo pump, update, draw, beginDraw, endDraw, runQueued;

        public GameHarness(string storageRoot = null)
        {
            StorageRoot = storageRoot ?? Path.Combine(Path.GetTempPath(), "velvotix-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("VELVOTIX_STORAGE", StorageRoot);
            TakeUIThread();
            Game = new GameStart();
            VirtualPad.Attach();
            const BindingFlags any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
            MemberInfo member = typeof(Microsoft.Xna.Framework.Game).GetMember("Platform", any).First();
            platform = member is FieldInfo f ? f.GetValue(Game) : ((PropertyInfo)member).GetValue(Game);
            pump = platform.GetType().GetMethod("SdlRunLoop", any);
            update = typeof(Microsoft.Xna.Framework.Game).GetMethod("Update", any);
            draw = typeof(Microsoft.Xna.Framework.Game).GetMethod("Draw", any);
            beginDraw = typeof(Microsoft.Xna.Framework.Game).GetMethod("BeginDraw", any);
            endDraw = typeof(Microsoft.Xna.Framework.Game).GetMethod("EndDraw", any);
            // Work other threads queued for this one (textures the loading thread creates).
            runQueued = typeof(Microsoft.Xna.Framework.Game).Assembly.GetType("Microsoft.Xna.Framework.Threading")
                .GetMethod("Run", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
            Game.RunOneFrame();
        }

        /// <summary>
        /// MonoGame takes the first thread that made a game as the only one allowed to draw; each
        /// test makes its game on the thread xunit gives it.
        /// </summary>
        public static void TakeUIThread()
        {
            typeof(Microsoft.Xna.Framework.Game).Assembly.GetType("Microsoft.Xna.Framework.Threading")
                .GetField("_mainThreadId", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, Environment.CurrentManagedThreadId);
        }

        public string Container { get { return Path.Combine(StorageRoot, "Dortenix"); } }

        /// <summary>One frame: SDL events, Update and Draw.</summary>
        public void Frame()
        {
            pump.Invoke(platform, null);
            TimeSpan step = TimeSpan.FromMilliseconds(30);
            Total += step;
            GameTime time = new GameTime(Total, step);
            update.Invoke(Game, new object[] { time });
            if ((bool)beginDraw.Invoke(Game, null))
            {
                draw.Invoke(Game, new object[] { time });
                endDraw.Invoke(Game, null);
            }
            RunQueued();
        }

        /// <summary>Works off what other threads queued for the game's thread.</summary>
        public void RunQueued()
        {
            runQueued.Invoke(null, null);
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        public void Seconds(double seconds)
        {
            Frames((int)Math.Ceiling(seconds / 0.03));
        }

        /// <summary>Holds a button for a few frames, then lets it go and waits out the menus' 0.2 s gate.</summary>
        public void Press(int button)
        {
            VirtualPad.Button(button, true);
            Frames(3);
            VirtualPad.Button(button, false);
            Frames(9);
        }

        /// <summary>Frames until the condition holds; false after the time is up.</summary>
        public bool Until(Func<bool> condition, double seconds)
        {
            for (int i = 0; i * 0.03 < seconds; i++)
            {
                if (condition())
                {
                    return true;
                }
                Frame();
            }
            return condition();
        }

        /// <summary>Past the logo, Start pressed: the title menu with a profile and storage.</summary>
        public void ToTitleMenu()
        {
            Seconds(2.2);
            Press(VirtualPad.Start);
        }

        /// <summary>A field, or else a property, of any visibility.</summary>
        public static object Field(object target, string name)
        {
            const BindingFlags any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
            FieldInfo field = target.GetType().GetField(name, any);
            return field != null ? field.GetValue(target) : target.GetType().GetProperty(name, any).GetValue(target);
        }

        public static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).SetValue(target, value);
        }

        public void Dispose()
        {
            Game.Dispose();
            ForgetContexts();
        }

        /// <summary>
        /// A disposed game leaves its GL context for the next run loop to delete, after SDL has
        /// shut down; one game a process never meets it, a test run of several games must drop it.
        /// </summary>
        public static void ForgetContexts()
        {
            ((System.Collections.IList)typeof(Microsoft.Xna.Framework.Graphics.GraphicsDevice)
                .GetField("_disposeContexts", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        }
    }
}
