/*
 * Hands out one shared ITouch chosen by platform: Android gets TouchScreenTouch, and every other
 * platform, including the listed Windows cases, gets MouseTouch. The instance is created on the
 * first call under a double-checked lock on a volatile field, so concurrent first calls still
 * build only one.
 */
using UnityEngine;
public class TouchFactory
{
    private static volatile ITouch touch;

    public TouchFactory()
    {
    }

    private static object thisLock = new object();

    public static ITouch getTouchInterface()
    {
        if (touch == null)
        {
            lock (thisLock)
            {
                if (touch == null)
                {
                    switch (Application.platform)
                    {
                        case RuntimePlatform.Android:
                            touch = new TouchScreenTouch();
                            break;
                        case RuntimePlatform.WindowsPlayer:
                        case RuntimePlatform.WindowsEditor:
                        default:
                            touch = new MouseTouch();
                            break;
                    }
                }
            }
        }

        return touch;
    }
}
