/*
 * Binds the manikin's feedback service to three typed characteristics: the feedback message and
 * the audio volume are objects, and the sound to play is an enum value.
 */
using System;
using Zalrevel.Ble.Attributes;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Ble.ServiceDefinitions.Feedback;

namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// The manikin's own feedback: the current feedback message, its audio volume and sounds to play.
    /// </summary>
    [ServiceDefinition]
    public static class FeedbackServiceDefinition
    {
        public static readonly string Name = "Feedback Service";
        /// <summary>
        /// The characteristic ids count up from this id, from 30 to 31, 32 and 33, and keep the
        /// same suffix.
        /// </summary>
        public static readonly Guid Id = new ("00300030-D746-4092-84E7-DAD34863FE4A");

        /// <summary>
        /// The type is written as Feedback.Feedback because, inside this namespace, the bare name
        /// Feedback resolves to the Feedback namespace and not to the class.
        /// </summary>
        public static readonly CharacteristicAccessService<Feedback.Feedback>       Feedback               = CharacteristicAccessService.Create<Feedback.Feedback>(new Guid("00300031-D746-4092-84E7-DAD34863FE4A"), "Feedback");
        public static readonly CharacteristicAccessService<LocalAlertsAudioVolume>  LocalAlertsAudioVolume = CharacteristicAccessService.Create<LocalAlertsAudioVolume>(new Guid("00300032-D746-4092-84E7-DAD34863FE4A"), "Local Alerts Audio Volume");
        /// <summary>
        /// Sound is the only enum here, so it uses CreateForEnum; the other two use Create.
        /// </summary>
        public static readonly CharacteristicAccessService<Sound>                   PlaySound              = CharacteristicAccessService.CreateForEnum<Sound>(new Guid("00300033-D746-4092-84E7-DAD34863FE4A"), "Play Sound");
    }
}
