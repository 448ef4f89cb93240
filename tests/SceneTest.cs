/*
 * Base class for scene tests. Each constructor redirects console output into output, deletes all
 * ObscuredPrefs, clears the "noads" receipt and builds the scene. Parallel runs are disabled
 * because these are shared globals.
 */
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using Digicrafts.IAP;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(output);
        ObscuredPrefs.DeleteAll();
        IAPManager._StoreController.products.WithID("noads").hasReceipt = false;
        Scene.Build();
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
