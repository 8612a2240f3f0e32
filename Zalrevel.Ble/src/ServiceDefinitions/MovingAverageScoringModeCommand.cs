namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Moving average scoring mode; 0 turns it off.
    /// </summary>
    public enum MovingAverageScoringModeCommand : byte
    {
        // ReSharper disable BadControlBracesIndent

        Disabled          = 0x00,
        QcprRaceMode      = 0x01,
        QcprClassRoomMode = 0x02
        
        // ReSharper restore BadControlBracesIndent
    }

}
