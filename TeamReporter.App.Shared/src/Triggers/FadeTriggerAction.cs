/*
 * Fades a VisualElement's opacity when its trigger fires, driving a linear animation whose step
 * value d runs from 0 to 1 over AnimationDuration milliseconds.
 */
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Triggers
{
    public class FadeTriggerAction : TriggerAction<VisualElement>
    {
        public uint AnimationDuration { get; set; } = 3000;
        public int StartsFrom { get; set; }
        public bool IsFadingIn { get; set; }

        protected override void Invoke(VisualElement sender)
        {
            // The 16 is the frame interval in milliseconds, so a 3000 ms run gives roughly 187
            // opacity updates.
            sender.Animate("FadeTriggerAction", new Animation(d =>
            {
                var value = 1.0;

                // StartsFrom of 1 pins opacity at 1.0 for the whole run in either direction;
                // otherwise fading in uses d and fading out uses 1 - d, so at d = 0.25 opacity is
                // 0.25 or 0.75.
                if (IsFadingIn)
                    value = StartsFrom == 1
                        ? 1.0
                        : d;
                else
                    value = StartsFrom == 1
                        ? 1.0
                        : 1 - d;
                sender.Opacity = value;
            }, 0f, 1f), 16, AnimationDuration, Easing.Linear);
        }
    }
}
