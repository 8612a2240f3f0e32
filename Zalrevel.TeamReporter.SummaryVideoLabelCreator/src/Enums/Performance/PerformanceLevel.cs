/*
 * Performance grades, where a lower number means a better result.
 */
namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Performance
{
    public enum PerformanceLevel
    {
        /// <summary>
        /// Numbering starts at 1, so `default(PerformanceLevel)` (0) is not a named level.
        /// </summary>
        Perfect = 1,
        Expert = 2,
        Intermediate = 3,
        Novice = 4
    }
}
