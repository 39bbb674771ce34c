/*
 * Shows one short-lived damage or heal number over a unit and makes that unit's sprite flicker.
 * DamageFeedback or HealFeedback arms the effect: it stores the target, its current sprite colour,
 * a one-second timer and a text. UpdateFeedback must then be called every frame. It queues the
 * text for drawing and alternates the sprite tint until the timer runs out. It then puts the
 * stored colour back and drops the target.
 */
using SFML.Graphics;
using SFML.System;
using MMP1_Projekt.Core.GeneralSystems;
using MMP1_Projekt.Core.Loop;

namespace MMP1_Projekt.Core.GridManagement
{
    /// <summary>
    /// Only one feedback is tracked at a time; each new call replaces the current target, text and
    /// timer. The target's sprite gets back the colour it had when its feedback began.
    /// </summary>
    class FeedbackManager
    {
        /// <summary>
        /// Chooses which tint ColorFeedback applies; None marks that no feedback is running.
        /// </summary>
        enum FeedbackType
        {
            None,
            Damage,
            Heal
        }

        bool showFeedback = false;
        float feedbackShowTime;
        Text feedbackText;
        FeedbackType currentFeedbackType = FeedbackType.None;

        BaseEntity targetEntity;
        Color targetColor;
        /// <summary>
        /// Flicker phase: true means the next ColorFeedback call applies the red or green tint,
        /// false means it applies the dark translucent colour.
        /// </summary>
        bool normalColor;

        private static FeedbackManager instance;
        public static FeedbackManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FeedbackManager();
                }
                return instance;
            }
        }

        public void DamageFeedback(BaseEntity target, float dmg, Vector2f pos)
        {
            // A feedback still running on another unit hands that unit its own colour back first.
            if (targetEntity != null)
            {
                // Restoring before the new colour is read also matters when the same unit is hit
                // again mid-flicker: the saved colour stays the original one instead of the
                // current tint.
                targetEntity.sprite.Color = targetColor;
            }
            targetEntity = target;
            targetColor = target.sprite.Color;
            showFeedback = true;
            normalColor = true;
            // Counted down in seconds by DeltaTime, so at about 0.0167 s per frame the effect
            // lasts roughly 60 frames.
            feedbackShowTime = 1;
            currentFeedbackType = FeedbackType.Damage;
            feedbackText = new Text($"-{dmg}", AssetManager.Instance.fontDict[FontKey.Arial], 24);
            feedbackText.Color = Color.Red;
            feedbackText.Position = pos;
        }

        public void HealFeedback(BaseEntity target, float heal, Vector2f pos)
        {
            // A feedback still running on another unit hands that unit its own colour back first.
            if (targetEntity != null)
            {
                targetEntity.sprite.Color = targetColor;
            }
            targetEntity = target;
            targetColor = target.sprite.Color;
            showFeedback = true;
            normalColor = true;
            feedbackShowTime = 1;
            currentFeedbackType = FeedbackType.Heal;
            feedbackText = new Text($"+{heal}", AssetManager.Instance.fontDict[FontKey.Arial], 24);
            feedbackText.Color = Color.Green;
            feedbackText.Position = pos;
        }

        public void UpdateFeedback(GameLoop gameLoop)
        {
            if (showFeedback) 
            {
                // The timer is checked before it is decremented, so the colour is restored one
                // frame after it reaches zero or below.
                if (feedbackShowTime <= 0)
                {
                    showFeedback = false;
                    currentFeedbackType = FeedbackType.None;
                    targetEntity.sprite.Color = targetColor;
                    targetEntity = null;
                }
                else
                {
                    feedbackShowTime -= gameLoop.GameTime.DeltaTime;
                    // Text is queued each frame rather than once, so it disappears as soon as
                    // updates stop queuing it.
                    DrawManager.Instance.AddToLayer(feedbackText, DrawManager.DrawLayer.Layer_Feedback);
                    ColorFeedback();
                }
            }
        }

        /// <summary>
        /// Toggles the sprite each call between the full type colour and semi-transparent black,
        /// giving a per-frame flash.
        /// </summary>
        void ColorFeedback()
        {
            if (normalColor)
            {
                switch(currentFeedbackType)
                {
                    case FeedbackType.Damage:
                        normalColor = false;
                        targetEntity.sprite.Color = new Color(255, 0, 0);
                        break;

                    case FeedbackType.Heal:
                        normalColor = false;
                        targetEntity.sprite.Color = new Color(0, 255, 0);
                        break;

                }
            }
            else
            {
                targetEntity.sprite.Color = new Color(0, 0, 0, 125);
                normalColor = true;
            }
        }
    }
}
