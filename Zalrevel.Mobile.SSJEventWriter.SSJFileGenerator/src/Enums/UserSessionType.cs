/*
 * Two session kinds, Training and Assessment, each tagged with a one-word Description label.
 */
using System.ComponentModel;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Enums
{
    public enum UserSessionType
    {
        [Description("Training")]
        TrainingSession,
        [Description("Assessment")]
        AssessmentSession
    }
}
