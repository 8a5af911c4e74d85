/*
 * Messages builds a composite of two data messages. The tests run the string extensions ModifyName
 * and GetCondition over it, plus MathParser.ProcessIf directly, checking both the results and the
 * exceptions thrown for bad text.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using Xunit;

namespace Renvatra.Tests.Machines
{
    // The art script's texts (SlotEngineExt): {values} from the data messages, $M[...] arithmetic, $T[...] choices and
    // $C[...] conditions, evaluated by the engine's MathParser.
    public class ArtEngineTests
    {
        private static IDataMessage Messages()
        {
            // "bet" is 5 in the first message and 99 in the second; the expected results only hold
            // for 5.
            var spin = new Dictionary<string, object> { { "Spin", new Dictionary<string, object> { { "Win", 1200 } } } };
            return new CompositeMessage(new List<IDataMessage>
            {
                new Message(new Dictionary<string, object> { { "bet", 5 }, { "isFreeSpins", true } }),
                new Message(new Dictionary<string, object> { { "CURRENT", spin }, { "bet", 99 } }),
            });
        }

        [Fact]
        public void A_text_takes_its_values_from_the_messages_and_computes_its_math()
        {
            // With bet 5: 5*3 + pow(2,3) - (4-1)^2 = 15 + 8 - 9 = 14, where ^ is a power, and 5 >
            // 2 picks "big".
            var text = "win {CURRENT.Spin.Win}: $M[{bet} * 3 + pow(2, 3) - (4 - 1) ^ 2], $T[{bet} > 2?big:small]";

            Assert.Equal("win 1200: 14, big", text.ModifyName(Messages()));
        }

        [Fact]
        public void A_condition_combines_comparisons_of_numbers_and_words()
        {
            var message = Messages();

            // True && (5 >= 5 || ...) is true.
            Assert.True("$C[{isFreeSpins} == True && ({bet} >= 5 || {CURRENT.Spin.Win} < 0)]".GetCondition(message));
            // !(5 != 5) is true, but 1200 <= 1000 is false.
            Assert.False("$C[!({bet} != 5) && {CURRENT.Spin.Win} <= 1000]".GetCondition(message));
            // An empty condition counts as true.
            Assert.True(string.Empty.GetCondition(message));
        }

        [Fact]
        public void Bad_math_or_a_missing_value_fails_with_the_text()
        {
            var message = Messages();

            // An incomplete expression fails with a message naming MathParser.
            var badMath = Assert.Throws<ArgumentException>(() => "$M[{bet} * ]".ModifyName(message));
            Assert.Contains("MathParser", badMath.Message);
            // A key absent from every message also throws.
            Assert.Throws<ArgumentException>(() => "{nowhere}".ModifyName(message));
            // Comparing the raw text with a word throws the engine's own exception.
            Assert.Throws<ArtEngineException>(() => MathParser.ProcessIf("{bet} > big"));
        }
    }
}
