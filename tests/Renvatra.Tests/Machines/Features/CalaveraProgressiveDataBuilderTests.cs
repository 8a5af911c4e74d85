/*
 * Builds Calavera progressive data from a start game config and one spin, then reads the three
 * messages the builder sets.
 */
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.SlotEngine.Builders.Calavera;
using Xunit;

namespace Renvatra.Tests.Machines.Features
{
    // Calavera's progressive: the data built for a spin gives the progress the spin reached, the items left to the next
    // checkpoint of the start game's config, and whether the spin's progress step passed a checkpoint.
    public class CalaveraProgressiveDataBuilderTests
    {
        [Fact]
        public void A_progress_step_over_a_checkpoint_reports_the_progress_the_items_left_and_the_checkpoint_reached()
        {
            // The checkpoints are given at 20 and 10, out of order. The spin's progress of 12 has
            // just passed 10 and has 20 next.
            var start = new StartGameResponseEx
            {
                ConfigTriggers = new[]
                {
                    new NreFeaturesTrigger
                    {
                        TriggerType = ServerFeatureType.PROGRESSIVE_FEATURE, TriggerId = 0, TargetType = ServerTargetType.USER,
                        WinType = FeaturesType.Checkpoint,
                        Values = new object[] { new NreCheckpointInfo { coordinate = 20 }, new NreCheckpointInfo { coordinate = 10 } }
                    }
                }
            };
            // PROGRESS 12 is the progress after the spin. The ProgressStep value 3 puts the
            // progress before the spin at 9, under checkpoint 10.
            var spin = new SpinResponseEx
            {
                FeatureStates = new[]
                {
                    new NreFeatureState { FeatureId = 0, FeatureType = "PROGRESSIVE_FEATURE", Values = new[] { new NreNameValueItem { name = "PROGRESS", value = 12 } } }
                },
                FeaturesTrigger = new[]
                {
                    new NreFeaturesTrigger { TargetType = "PROGRESSIVE_FEATURE", TargetId = 0, WinType = FeaturesType.ProgressStep, Values = new object[] { 3 } }
                }
            };
            spin.InitializateSpinResponse(null);
            var builder = new CalaveraProgressiveDataBuilder();
            // OnInitialize reads the checkpoints before Build uses them.
            builder.OnInitialize(start);

            var data = builder.Build(spin, null, null);

            Assert.Equal(12, data.GetMessage<int>("CurrentProgress"));
            // 8 is the next checkpoint, 20, minus progress 12. The step from 9 to 12 crossed 10,
            // so the checkpoint was just reached.
            Assert.Equal(8, data.GetMessage<int>("ItemsLeftToNextCheckpoint"));
            Assert.True(data.GetMessage<bool>("IsCheckpointJustReached"));
        }
    }
}
