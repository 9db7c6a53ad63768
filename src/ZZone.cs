/*
 * Declares the board zones as nested static classes, each with a GameObject slot, a name and a
 * card capacity, and builds their scene objects by reflection. ZoneFactory.CreateZoneObjects walks
 * every public nested class, creates a GameObject named from its Name field and writes it back
 * into that class's GO field. It then adds the spline, rotation and capacity components. Zone.X.GO
 * therefore stays null until that call has run.
 */
using System;
using System.Reflection;

public static class Zone
{
    public static int Count;
    static Zone()
    {
        InitializeCount();
    }
    private static void InitializeCount()
    {
        // Counts the public nested classes, thirteen here, so adding a zone class raises Count
        // with no other change.
        Count = typeof(Zone).GetNestedTypes(BindingFlags.Static | BindingFlags.Public).Length;
    }
    public static class Deck
    {
        public static UnityEngine.GameObject GO;
        public static string Name = "Deck";
        /// <summary>
        /// Open-ended zones use 65535. The hand zones take 1 and each full-deck half takes 2 * 3 =
        /// 6.
        /// </summary>
        public static int Capacity = ushort.MaxValue;
    }
    public static class HandBackUp
    {
        public static UnityEngine.GameObject GO;
        public static string Name = "HandBackUp";
        public static int Capacity = 1;
    }
    public static class HandFaceUp
    {
        public static UnityEngine.GameObject GO;
        public static string Name = "HandFaceUp";
        public static int Capacity = 1;
    }
    public static class HandThirdSideUp
    {
        public static UnityEngine.GameObject GO;
        public static string Name = "HandThirdSideUp";
        public static int Capacity = 1;
    }
    public static class Stomach
    {
        public static UnityEngine.GameObject GO;
        public static string Name = "Stomach";
        public static int Capacity = ushort.MaxValue;
    }
    public static class Bin
    {
        public static UnityEngine.GameObject GO;
        public static string Name = "Bin";
        public static int Capacity = ushort.MaxValue;
    }
    public static class FullDeck1
    {
        public static UnityEngine.GameObject GO;
        public static string Name = "FullDeck1";
        public static int Capacity = 2 * 3;
    }
    public static class FullDeck2
    {
        public static UnityEngine.GameObject GO;
        public static string Name = "FullDeck2";
        public static int Capacity = 2 * 3;
    }
    public static class YourItems
    {
        public static UnityEngine.GameObject GO;
        public static string Name = "YourItems";
        public static int Capacity = 5;
    }
    public static class ShopItems
    {
        public static UnityEngine.GameObject GO;
        public static string Name = "ShopItems";
        public static int Capacity = 3;
    }
    public static class ShopRooms
    {
        public static UnityEngine.GameObject GO;
        public static string Name = "ShopRooms";
        public static int Capacity = 1;
    }
    public static class Pool
    {
        public static UnityEngine.GameObject GO;
        public static string Name = "Pool";
        public static int Capacity = ushort.MaxValue;
    }
    public static class Dispenser
    {
        public static UnityEngine.GameObject GO;
        public static string Name = "Dispenser";
        public static int Capacity = ushort.MaxValue;
    }
}

public static class ZoneFactory
{
    public static void CreateZoneObjects(UnityEngine.Transform parent)
    {
        // Each zone class needs public static fields named exactly Name, Capacity and GO. A class
        // without Name is skipped, but one that has Name and lacks Capacity or GO would fail here.
        Type[] nestedTypes = typeof(Zone).GetNestedTypes(BindingFlags.Static | BindingFlags.Public);
        foreach (Type type in nestedTypes)
        {
            FieldInfo nameField = type.GetField("Name", BindingFlags.Static | BindingFlags.Public);
            FieldInfo capacityField = type.GetField("Capacity", BindingFlags.Static | BindingFlags.Public);

            FieldInfo goField = type.GetField("GO", BindingFlags.Static | BindingFlags.Public);

            if (nameField != null)
            {
                string objectName = nameField.GetValue(null).ToString();
                int objectCapacity = (int)capacityField.GetValue(null);
                UnityEngine.GameObject appeared = new UnityEngine.GameObject(objectName);

                // Static fields take null as the target; this assignment is what makes Zone.X.GO
                // usable by other code.
                goField.SetValue(null, appeared);

                appeared.transform.SetParent(parent);
                appeared.AddComponent<UnityEngine.Splines.SplineContainer>();
                appeared.AddComponent<ZRotation>();
                // Only the stomach and bin zones get a ZGarbageCollector.
                if(objectName == "Stomach" || objectName == "Bin")
                {
                    appeared.AddComponent<ZGarbageCollector>();
                }
                // The zone's Capacity value is copied onto its ZSplineManager.
                appeared.AddComponent<ZSplineManager>().Capacity = objectCapacity;
            }
        }
    }
}
