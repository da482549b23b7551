/*
 * Pins two rules through the game's own code: chance draws at the 0% and 100% bounds, and how an
 * action line carries its parameters between $PnS$ and $PnE$ markers into floats.
 */
using System.Globalization;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>Rules the jobs rest on, through the game's own code: the chance draws and the parameters of a behaviour
    /// line's action.</summary>
    public class RulesTests
    {
        [Fact]
        public void ChancesOfZeroNeverPassAndAHundredPercentAlwaysDoes()
        {
            UnityEngine.Random.InitState(1);
            // With the fixed seed, 3000 draws at each bound must give no pass at 0 and no fail at
            // 100.
            Assert.DoesNotContain(true, Enumerable.Range(0, 3000).Select(_ => RandomHelper.RandResult(0)));
            Assert.DoesNotContain(false, Enumerable.Range(0, 3000).Select(_ => RandomHelper.RandResult(100)));
        }

        [Fact]
        public void ActionParametersAreReadAsWrittenWhateverTheMachinesCulture()
        {
            CultureInfo before = CultureInfo.CurrentCulture;
            // Under de-DE the decimal separator is a comma, so a culture-dependent reading of
            // "1.50" would give a different number; the asserts require "1.50" to read as 1.5.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // The marked parts are removed from the text, leaving "Wait for". A parameter that
                // is not given, like the third one here, keeps float.MaxValue.
                var node = new AI_Node(NodeType.ACTION, "Wait$P1S$1.50$P1E$ for$P2S$2$P2E$");
                Assert.Equal("Wait for", node.node_value);
                Assert.Equal(1.5f, node.param1);
                Assert.Equal(2f, node.param2);
                Assert.Equal(float.MaxValue, node.param3);
            }
            finally
            {
                CultureInfo.CurrentCulture = before;
            }
        }
    }
}
