// Stand-in for the Android device as the game sees it through com.unity3d.player.UnityPlayer: the
// current activity, its package name (Application.identifier) and a package manager where only the
// game's own package is installed.
namespace UnityEngine
{
    internal class UnityPlayerStandIn : JavaStandIn
    {
        internal override object GetStatic(string fieldName)
        {
            if (fieldName == "currentActivity")
            {
                return new AndroidJavaObject(new ActivityStandIn());
            }
            return base.GetStatic(fieldName);
        }

        internal override object Invoke(string methodName, object[] args)
        {
            throw NoMethod(methodName);
        }
    }

    internal class ActivityStandIn : JavaStandIn
    {
        internal override object Invoke(string methodName, object[] args)
        {
            switch (methodName)
            {
                case "getPackageName":
                    return Application.identifier;
                case "getPackageManager":
                    return new AndroidJavaObject(new PackageManagerStandIn());
                default:
                    throw NoMethod(methodName);
            }
        }
    }

    internal class PackageManagerStandIn : JavaStandIn
    {
        internal override object Invoke(string methodName, object[] args)
        {
            if (methodName != "getPackageInfo")
            {
                throw NoMethod(methodName);
            }
            // Only the game's own package is found, and any argument after the name is ignored;
            // any other name throws NameNotFoundException, as Android does for a package that is
            // not installed.
            string packageName = (string)args[0];
            if (packageName != Application.identifier)
            {
                throw new AndroidJavaException("android.content.pm.PackageManager$NameNotFoundException: " + packageName);
            }
            return new AndroidJavaObject(new PackageInfoStandIn());
        }
    }

    internal class PackageInfoStandIn : JavaStandIn
    {
        internal override object Invoke(string methodName, object[] args)
        {
            throw NoMethod(methodName);
        }
    }
}
