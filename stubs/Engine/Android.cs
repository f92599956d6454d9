// Stand-in for the engine's Java bridge on an Android device, as far as the share sheet goes: an
// Intent keeps its action, type and extras, createChooser wraps one with a title, and the
// activity's startActivity keeps the last intent started and logs its text.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>The last intent the activity started.</summary>
        public static AndroidJavaObject startedActivity { get; private set; }

        public readonly string className;
        public string action, type;
        public readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        /// <summary>
        /// The extra arguments are ignored, unlike Unity, which passes them to the Java
        /// constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T Call<T>(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "setAction": action = (string)args[0]; break;
                case "setType": type = (string)args[0]; break;
                case "putExtra": extras[(string)args[0]] = args[1]; break;
                default: throw new AndroidJavaException("No method " + methodName + " on " + className);
            }
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            // Only startActivity on the activity is accepted, and it merely records and logs the
            // intent, where a device would open the activity the intent asks for.
            if (methodName != "startActivity" || className != "android.app.Activity")
                throw new AndroidJavaException("No method " + methodName + " on " + className);
            startedActivity = (AndroidJavaObject)args[0];
            AndroidJavaObject shown = startedActivity.extras.ContainsKey(Intent.EXTRA_INTENT) ? (AndroidJavaObject)startedActivity.extras[Intent.EXTRA_INTENT] : startedActivity;
            Debug.Log("Android activity started: " + startedActivity.action + " \"" + startedActivity.extras.GetValueOrDefault(Intent.EXTRA_TITLE) + "\": " + shown.extras.GetValueOrDefault(Intent.EXTRA_TEXT));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static AndroidJavaObject activity = new AndroidJavaObject("android.app.Activity");

        public AndroidJavaClass(string className) : base(className) { }

        /// <summary>Android's own constant values, and the player's current activity.</summary>
        public T GetStatic<T>(string fieldName)
        {
            object value = null;
            if (className == "android.content.Intent")
                value = typeof(Intent).GetField(fieldName).GetValue(null);
            else if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                value = activity;
            if (value == null) throw new AndroidJavaException("No field " + fieldName + " on " + className);
            return (T)value;
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (className != "android.content.Intent" || methodName != "createChooser")
                throw new AndroidJavaException("No static method " + methodName + " on " + className);
            AndroidJavaObject chooser = new AndroidJavaObject("android.content.Intent");
            chooser.action = Intent.ACTION_CHOOSER;
            chooser.extras[Intent.EXTRA_INTENT] = args[0];
            chooser.extras[Intent.EXTRA_TITLE] = args[1];
            return (T)(object)chooser;
        }
    }

    public class AndroidJavaException : System.Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    /// <summary>The constant values of android.content.Intent that the share sheet reads.</summary>
    static class Intent
    {
        public static string ACTION_SEND = "android.intent.action.SEND";
        public static string ACTION_CHOOSER = "android.intent.action.CHOOSER";
        public static string EXTRA_TEXT = "android.intent.extra.TEXT";
        public static string EXTRA_INTENT = "android.intent.extra.INTENT";
        public static string EXTRA_TITLE = "android.intent.extra.TITLE";
    }
}
