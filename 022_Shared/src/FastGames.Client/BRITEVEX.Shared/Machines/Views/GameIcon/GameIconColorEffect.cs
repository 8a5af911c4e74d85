/*
 * Sets the render effect on a game icon's colour-correction sprite. SetColorEffect chooses by
 * priority: coming soon first, then maintenance, then no effect. Coming soon uses full
 * desaturation. Maintenance and SetLockedBrightness darken the icon by modulating the texture with
 * an opaque grey whose channels are one minus a fade coefficient.
 */
using Evtero;
using Evtero.Graphics;
using Evtero.Graphics.Effects;
using SYDENOR.Common.UI;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    public class GameIconColorEffect
    {
        /// <summary>
        /// A fade of 0.3 gives grey channels of 0.7, so maintenance icons keep 70% of their colour;
        /// the locked fade of 0.7 keeps only 30%.
        /// </summary>
        private const float MaintenanceModeFade = 0.3f;
        private const float LockedIconFade = 0.7f;
        private const float ComingSoonSaturation = 0;
        private readonly ColorCorrectionSpriteNode _colorCorrectionSprite;


        public GameIconColorEffect(ColorCorrectionSpriteNode colorCorrectionSprite)
        {
            _colorCorrectionSprite = colorCorrectionSprite;
        }

        public void SetColorEffect(GameModel gameModel)
        {
            // Coming soon wins over maintenance when both are set.
            if (gameModel.IsComingSoon)
            {
                SetComingSoonIconEffect();
                return;
            }

            if (gameModel.IsMaintenance)
            {
                SetMaintenanceIconEffect();
                return;
            }

            SetDefaultEffect();
        }

        public void SetLockedBrightness()
        {
            _colorCorrectionSprite.RenderStates.Effect = new VertexColor(_colorCorrectionSprite.RenderSupport)
            {
                TextureFunction = TextureFunction.Modulate
            };

            _colorCorrectionSprite.TransformModel.Color = GetOpaqueColor(LockedIconFade);
        }

        private void SetComingSoonIconEffect()
        {
            _colorCorrectionSprite.RenderStates.Effect = new Saturation(_colorCorrectionSprite.RenderSupport);
            _colorCorrectionSprite.ColorCorrectionModel.Saturation = ComingSoonSaturation;
        }

        private void SetMaintenanceIconEffect()
        {
            _colorCorrectionSprite.RenderStates.Effect = new VertexColor(_colorCorrectionSprite.RenderSupport)
            {
                TextureFunction = TextureFunction.Modulate
            };
            _colorCorrectionSprite.TransformModel.Color = GetOpaqueColor(MaintenanceModeFade);
        }

        private void SetDefaultEffect()
        {
            // Only the effect is cleared; TransformModel.Color keeps whatever an earlier darkening
            // call set.
            _colorCorrectionSprite.RenderStates.Effect = null;
        }

        private static Color GetOpaqueColor(float fadeCoefficient)
        {
            // Alpha stays at 1 so the icon darkens without turning transparent.
            return new Color(new ColorF(1.0f - fadeCoefficient, 1.0f - fadeCoefficient, 1.0f - fadeCoefficient, 1.0f));
        }
    }
}
