// Stands in for the Unity engine's Random and Debug: only the members that the scripts call.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// The upper bound is excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard error, in place of the engine's log.
        /// </summary>
        public static void Log(object message)
        {
            System.Console.Error.WriteLine(message);
        }
    }
}
