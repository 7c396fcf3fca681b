// The start: creates CommonObjects, opens the first scene, runs the frames and reads the user's
// commands (tap, type, wait, screen, pause), one a line, until the end of the input.
using System.Reflection;
using GameServer;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            return Run(args, Console.In);
        }

        // Player [--data DIR | --server URL] [--prefs FILE] [--seed N] [--log]
        // Environment: MUSHI_DATA, MUSHI_SERVER, MUSHI_PREFS.
        public static int Run(string[] args, TextReader input)
        {
            // The environment values are only defaults; the options parsed below overwrite them,
            // and an option that takes a value reads the next argument through ++i, so the loop
            // skips it.
            string data = Environment.GetEnvironmentVariable("MUSHI_DATA");
            string server = Environment.GetEnvironmentVariable("MUSHI_SERVER");
            string prefs = Environment.GetEnvironmentVariable("MUSHI_PREFS") ?? "player.prefs.json";
            int seed = 1;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--data": data = args[++i]; break;
                    case "--server": server = args[++i]; break;
                    case "--prefs": prefs = args[++i]; break;
                    case "--seed": seed = int.Parse(args[++i]); break;
                    case "--log": UnityEngine.Debug.enabled = true; break;
                    // An unknown option ends the run with exit code 2 before any engine setting or
                    // object is made.
                    default: Console.WriteLine("unknown option " + args[i]); return 2;
                }
            }

            GameServerStandIn standIn = null;
            // With a data directory a local GameServerStandIn is started, and its Address replaces
            // any server given, so --data wins over --server or MUSHI_SERVER.
            if (data != null)
            {
                standIn = new GameServerStandIn(data, Console.Out);
                server = standIn.Address;
            }
            // With neither a data directory nor a server, requests go to the local address on port
            // 8080.
            EngineLoop.ServerAddress = server ?? "http://127.0.0.1:8080/";
            EngineLoop.PrefsPath = prefs;
            EngineLoop.Seed(seed);
            // These hooks are set before any scene exists, because the first LoadSceneNow below
            // already needs them to build and lay out the scene.
            EngineLoop.SceneBuilder = Scenes.Build;
            EngineLoop.Built = Scenes.Lay;
            EngineLoop.PrefabClass = Scenes.PrefabClass;

            // CommonObjects is built before the first scene is loaded, and one Frame runs before
            // any command is read, so the first command sees the scene after its opening frame.
            Scenes.BuildCommonObjects();
            EngineLoop.LoadSceneNow(Scenes.FirstScene());
            EngineLoop.Frame();

            string line;
            // The loop ends only at end of input (ReadLine returning null); blank lines and lines
            // starting with # are skipped without the "> " echo.
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) { continue; }
                Console.WriteLine("> " + line);
                Execute(line);
            }
            // The server object exists only when --data was given, hence the null-conditional
            // call.
            standIn?.Dispose();
            return 0;
        }

        static void Execute(string line)
        {
            // At most three parts, so the text of "type LoginAccountDialog.loginIdInputField ab
            // cd" stays whole as "ab cd"; RemoveEmptyEntries drops the extra spaces between the
            // leading words.
            string[] parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            // A missing argument throws IndexOutOfRangeException at parts[1], a bad number
            // FormatException, and a target with no '.' makes Find's Substring(0, -1) throw
            // ArgumentOutOfRangeException; each of these prints the usage line instead of ending
            // the run.
            try
            {
                switch (parts[0])
                {
                    case "tap": Tap(parts[1]); break;
                    case "type": TypeText(parts[1], parts.Length > 2 ? parts[2] : string.Empty); break;
                    case "wait": EngineLoop.Run(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                    case "screen": Console.Write(EngineLoop.Describe()); break;
                    // Unlike wait, which hands the seconds to EngineLoop.Run, pause blocks this
                    // thread for real time with the loop paused, then resumes it.
                    case "pause":
                        EngineLoop.Pause(true);
                        Thread.Sleep(TimeSpan.FromSeconds(double.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture)));
                        EngineLoop.Pause(false);
                        break;
                    default: Console.WriteLine("unknown command: " + parts[0]); break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentOutOfRangeException || e is FormatException)
            {
                Console.WriteLine("usage: tap Class[#n].Method | type Class[#n].field text | wait seconds | screen | pause seconds");
            }
        }

        // "Class.Member" or "Class#n.Member": the newest active instance, or the n-th (0 = oldest).
        static Component Find(string target, out string member)
        {
            // For "Dialog#1.OnClickCloseButton" the last '.' splits off member
            // "OnClickCloseButton", and "Dialog#1" yields index 1 and class "Dialog"; without '#'
            // the index stays -1.
            int dot = target.LastIndexOf('.');
            member = target.Substring(dot + 1);
            string className = target.Substring(0, dot);
            int index = -1;
            int hash = className.IndexOf('#');
            if (hash >= 0)
            {
                index = int.Parse(className.Substring(hash + 1));
                className = className.Substring(0, hash);
            }
            List<Component> found = EngineLoop.ActiveInstances(className);
            // An index past the end prints e.g. "no active Dialog#5"; "#-1" parses to -1 and so
            // picks the newest, like no index.
            if (found.Count == 0 || index >= found.Count)
            {
                Console.WriteLine("no active " + className + (index >= 0 ? "#" + index : string.Empty));
                return null;
            }
            return index >= 0 ? found[index] : found[found.Count - 1];
        }

        static void Tap(string target)
        {
            // GameObject.Find returns only active objects, so taps are refused exactly while the
            // collider object is shown, which Scenes starts hidden.
            GameObject blocker = GameObject.Find("CommonObjects/CommonColider/coliderObj");
            if (blocker != null)
            {
                Console.WriteLine("tap refused: input blocked (CommonColider)");
                return;
            }
            string method;
            Component component = Find(target, out method);
            if (component == null) { return; }
            // Only public instance methods with no parameters match; an overload taking arguments
            // is not found.
            MethodInfo handler = component.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
            if (handler == null)
            {
                Console.WriteLine("no public handler " + method + " on " + component.GetType().Name);
                return;
            }
            // This check runs after the handler lookup, so a misspelled method reports "no public
            // handler" rather than a refusal.
            string refused = Untappable(component, method);
            if (refused != null)
            {
                Console.WriteLine("tap refused: " + refused);
                return;
            }
            // Reflection wraps the handler's exception in TargetInvocationException; only the
            // inner one goes to EngineLoop.Report, and the command loop continues.
            try
            {
                handler.Invoke(component, null);
            }
            catch (TargetInvocationException e)
            {
                EngineLoop.Report(e.InnerException);
            }
        }

        // The scripts name each handler after its button: OnClickXxxButton taps the field xxxButton,
        // which, as in Unity's event system, takes no click while it is not interactable or not active.
        static string Untappable(Component component, string method)
        {
            // Handlers not named OnClick…Button are always tappable.
            if (!method.StartsWith("OnClick", StringComparison.Ordinal) || !method.EndsWith("Button", StringComparison.Ordinal)) { return null; }
            // The debug menu is the developers': GameUI.cs:110 always hides its button, and they tap its handler as it is.
            if (component is GameUI && method == "OnClickDebugButton") { return null; }
            // The button's field name is the handler name minus "OnClick" with its first letter
            // lowered: "OnClickGetCodeButton" gives "getCodeButton".
            string fieldName = char.ToLowerInvariant(method["OnClick".Length]) + method.Substring("OnClick".Length + 1);
            // When no such field exists, button is null, nothing is found hidden or disabled, and
            // the tap goes ahead.
            object button = FieldValue(component, fieldName);
            // The field may hold a component or a GameObject; activeInHierarchy also counts a
            // hidden parent, while the interactable check applies only to a Button.
            GameObject obj = button is Component c ? c.gameObject : button as GameObject;
            if (obj != null && !obj.activeInHierarchy) { return fieldName + " is hidden"; }
            return button is Button b && !b.interactable ? fieldName + " is disabled" : null;
        }

        /// <summary>
        /// GetField on a derived type does not return private fields declared in a base class, so
        /// the search walks up BaseType with DeclaredOnly one level at a time.
        /// </summary>
        static object FieldValue(Component component, string fieldName)
        {
            FieldInfo field = null;
            for (System.Type t = component.GetType(); t != null && field == null; t = t.BaseType)
            {
                field = t.GetField(fieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            }
            return field?.GetValue(component);
        }

        /// <summary>
        /// Any object with a "text" property is accepted, such as a TMP_InputField; "type X.field"
        /// with no text sets an empty string.
        /// </summary>
        static void TypeText(string target, string text)
        {
            string fieldName;
            Component component = Find(target, out fieldName);
            if (component == null) { return; }
            object input = FieldValue(component, fieldName);
            PropertyInfo textProperty = input?.GetType().GetProperty("text");
            if (textProperty == null)
            {
                Console.WriteLine("no input field " + fieldName + " on " + component.GetType().Name);
                return;
            }
            textProperty.SetValue(input, text);
        }
    }
}
