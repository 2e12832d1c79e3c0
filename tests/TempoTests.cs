/*
 * Checks that the tempo dialog turns five taps, half a second apart, into 120 BPM.
 */
using Drums4me.Forms;

namespace Drums4me.Tests;

public class TempoTests
{
    [Fact]
    public void TapsHalfASecondApartGive120Bpm()
    {
        using var dialog = new FrmTempo();
        for (int tap = 0; tap < 5; tap++)
            dialog.Tap(100 + tap * 0.5);

        Assert.Equal(120, dialog.Bpm);
    }
}
