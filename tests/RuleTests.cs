/*
 * Checks two rules the program depends on: the PCX decoder turns a small run-length picture into
 * the expected pixels and gives no image for unusable data, and a profile's name ends in "AI".
 */
using System.Drawing;
using AiDesigner;
using Xunit;

namespace AiDesigner.Tests
{
    /// <summary>
    /// The rules that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void PcxDecodesRunsAndSinglesAndIgnoresOtherData()
        {
            PcxDecoder decoder = new PcxDecoder();
            decoder.LoadPcx(TestGame.Pcx);
            Bitmap picture = decoder.PcxImage;
            Assert.Equal(new Size(2, 2), picture.Size);
            Assert.Equal(Color.Red.ToArgb(), picture.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), picture.GetPixel(1, 0).ToArgb());
            // Row two comes from two single bytes rather than a run, so these checks cover bytes
            // that are not runs.
            Assert.Equal(Color.Blue.ToArgb(), picture.GetPixel(0, 1).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), picture.GetPixel(1, 1).ToArgb());

            PcxDecoder other = new PcxDecoder();
            // A buffer with no PCX header must leave PcxImage null without throwing.
            other.LoadPcx(new byte[1000]);
            Assert.Null(other.PcxImage);
        }

        /// <summary>
        /// A name without the suffix gains " AI". A name already ending in "ai" keeps its other
        /// letters and gets the suffix in capitals, so it is not doubled.
        /// </summary>
        [Theory]
        [InlineData("Rush", "Rush AI")]
        [InlineData("rush ai", "rush AI")]
        public void DesignNamesEndInAi(string typed, string name)
        {
            AiProfile profile = new AiProfile();
            profile.Name = typed;
            Assert.Equal(name, profile.Name);
        }
    }
}
