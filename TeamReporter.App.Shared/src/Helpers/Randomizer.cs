/*
 * Lazily creates one Random seeded from the current clock millisecond (0–999) and returns that
 * same instance from Current.
 */
using System;

namespace TeamReporter.App.Shared.Helpers
{
    public class Randomizer
    {
        static Random instance;
        Randomizer() { }

        public static Random Current
        {
            get
            {
                if (instance == null)
                {
                    instance = new Random(DateTime.Now.Millisecond);
                }

                return instance;
            }
        }
    }
}
