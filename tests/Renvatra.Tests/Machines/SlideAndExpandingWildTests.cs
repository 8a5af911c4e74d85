/*
 * Checks two pieces used when animating reels. One is a slide predicate made of two predicates,
 * which must keep returning false until a result has been set. The other is the name convention
 * for expanding wilds, which builds scene, loop, animation, sound and action ids from an icon id
 * and a row.
 */
using BRITEVEX.Machines.Slots.Components.MultiEngine.IconModelFactorys;
using BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Predicates;
using Xunit;

namespace Renvatra.Tests.Machines
{
    public class SlideAndExpandingWildTests
    {
        [Fact]
        public void A_slide_keeps_looping_until_the_result_arrives_then_stops_after_its_predeceleration_loops()
        {
            // as SlideAnimator composes them: the minimum loops, then the result
            var slide = new CompositeSlideAnimatorPredicate(new ISlideAnimationPredicate[]
            {
                new LoopSlideAnimationPredicate(1, 1),
                new StopedSlideAnimationPredicate()
            });

            // Before SetResult is called, three evaluations in a row all return false, so the
            // slide keeps looping.
            Assert.False(slide.Evaluate());
            Assert.False(slide.Evaluate());
            Assert.False(slide.Evaluate());

            slide.SetResult();

            // The first evaluation after SetResult returns true.
            Assert.True(slide.Evaluate());
        }

        [Fact]
        public void Expanding_wild_names_put_the_icon_and_row_into_the_scene_ids_and_take_sounds_by_the_static_name()
        {
            var names = IconModelFactoryUtils.CreateExpandingWildsIconNameConvention();

            // The expand name contains both the icon id and the row, for example icon 3, row 1
            // gives "expand_3_1".
            Assert.Equal("expand_3_1", names.GetExpandName(3, 1));
            Assert.Equal("loop_3", names.GetLoopName(3));
            Assert.Equal("anim_3", names.GetName(3, true));
            // The sound name contains only the icon id, with no row.
            Assert.Equal("icon_3", names.GetSoundName(3));
            Assert.Equal("expand", names.GetExpandActionName());
        }
    }
}
