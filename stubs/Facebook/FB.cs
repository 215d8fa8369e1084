// Stand-in for the Facebook SDK (FB, FBResult, Facebook.MiniJSON), a sharing service that is not
// rebuilt: Init and Login succeed and call back, Feed prints the post it was given.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class FB
{
    public static bool IsInitialized { get; private set; }
    public static bool IsLoggedIn { get; private set; }

    public static void Init(Action onInitComplete)
    {
        IsInitialized = true;
        Debug.Log("Facebook: initialized");
        onInitComplete();
    }

    public static void Login(string scope, Action<FBResult> callback)
    {
        IsLoggedIn = true;
        Debug.Log("Facebook: logged in for " + scope);
        callback(new FBResult());
    }

    public static void Feed(string toId = "", string link = "", string caption = "", string description = "",
        string linkCaption = "", string picture = "", string mediaSource = "", string actionName = "",
        string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null,
        Action<FBResult> callback = null)
    {
        Debug.Log("Facebook post: " + caption + " | " + description + " | " + link);
        if (callback != null)
            callback(new FBResult());
    }
}

public class FBResult
{
}

namespace Facebook.MiniJSON
{
    public static class Json
    {
    }
}
