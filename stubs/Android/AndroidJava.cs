// Stand-in for Unity's Java bridge (AndroidJavaClass, AndroidJavaObject, AndroidJavaException):
// calls are dispatched by Java class name to the small C# device and SDK stand-ins in this folder.
using System;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The C# side of one Java object or class.
    /// </summary>
    internal abstract class JavaStandIn
    {
        internal abstract object Invoke(string methodName, object[] args);

        internal virtual object GetStatic(string fieldName)
        {
            throw new AndroidJavaException("java.lang.NoSuchFieldError: " + fieldName);
        }

        internal static AndroidJavaException NoMethod(string methodName)
        {
            return new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName);
        }
    }

    public class AndroidJavaObject
    {
        internal JavaStandIn standIn;

        internal AndroidJavaObject(JavaStandIn standIn)
        {
            this.standIn = standIn;
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return (FieldType)standIn.GetStatic(fieldName);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)standIn.Invoke(methodName, args);
        }

        /// <summary>
        /// Call and CallStatic reach the same Invoke here, unlike Unity, where Call finds only
        /// instance methods and CallStatic only static ones.
        /// </summary>
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)standIn.Invoke(methodName, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            standIn.Invoke(methodName, args);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(Find(className))
        {
        }

        private static JavaStandIn Find(string className)
        {
            switch (className)
            {
                case "com.unity3d.player.UnityPlayer":
                    return new UnityPlayerStandIn();
                case "com.norvario.toutiaoad.TT_AD":
                    return new TTAdStandIn();
                default:
                    throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
            }
        }
    }
}
