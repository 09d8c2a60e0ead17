/*
 * Unity console logging that stays silent whenever Params.PUBLISHED is true; debug adds a running
 * count, shared by every call, after each message.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Global
{
public class MyLog
{
    private static int counter = 0;

    public MyLog()
    {

    }

    public static void info(String str)
    {
        if (!Params.PUBLISHED)
        {
            Debug.Log(str);
        }
    }

    public static void debug(String str)
    {
        if (!Params.PUBLISHED)
        {
            Debug.Log(str + "    ..." + counter++);
        }
    }
}
}
