/*
 * Wraps a native Android offer-wall class. The static constructor builds one Java instance the
 * first time the class is used, and showOfferWall passes the ad ID to it.
 */
using UnityEngine;
using System;

public class SmaadFacade
{
    private static AndroidJavaObject _plugin;

    static SmaadFacade()
    {
        AndroidJavaClass _pluginClass = new AndroidJavaClass("com.paladin.Smaad.SmaadFacade");

        if (Debug.isDebugBuild)
        {
            Debug.Log("SmaadFacade _pluginClass = " + _pluginClass);
        }

        _plugin = new AndroidJavaObject("com.paladin.Smaad.SmaadFacade");
        if (Debug.isDebugBuild)
        {
            Debug.Log("SmaadFacade _plugin = " + _plugin);
        }
    }

    public static void showOfferWall(String Ad_ID)
    {
        _plugin.CallStatic("showOfferWall", Ad_ID); 
    }	
}
