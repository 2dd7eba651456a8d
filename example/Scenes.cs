// Registers every scene: each class in this program with a static Register method adds its own.
using System;
using System.Reflection;

namespace Example
{
    public static class Scenes
    {
        static bool registered;

        public static void RegisterAll()
        {
            if (registered) return;
            registered = true;
            foreach (Type t in typeof(Scenes).Assembly.GetTypes())
                t.GetMethod("Register", BindingFlags.Static | BindingFlags.Public, Type.EmptyTypes)?.Invoke(null, null);
        }
    }
}
