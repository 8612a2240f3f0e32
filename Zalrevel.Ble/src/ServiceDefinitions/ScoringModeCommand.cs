namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Scoring mode byte: 0 for CPR score, 1 for scenario score.
    /// </summary>
    public enum ScoringModeCommand : byte
    {
        // ReSharper disable BadControlBracesIndent

        CprScore = 0x00,

        ScenarioScore = 0x01

        // ReSharper restore BadControlBracesIndent
    }

}
