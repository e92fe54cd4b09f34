/*
 * Tests LacrosseController.Decode against console frames built by frame(): a 52-byte layout for
 * Daktronics and a 68-byte layout that adds the shot clock for Daktronics2. The tests feed split
 * reads, leading noise and back-to-back frames, then check the decoded fields, the dirty flags
 * that mark changes from the previous frame, the manual overrides, and recovery after a bad or
 * truncated frame. Decode keeps undecoded bytes between calls, so a call with an empty array can
 * still return a frame held from an earlier read.
 */
using System;
using System.Linq;
using System.Text;
using MineRia;
using Xunit;

namespace Tests
{
    public class LacrosseControllerTests
    {
        /// <summary>
        /// A console frame: 0x01, the clock "mm:ss" at 1-5 and tenths at 7, scores at 9 and 11,
        /// shots at 15 and 17, the period at 19, four penalty slots of player, minutes, separator
        /// and seconds from 21, 28, 35 and 42, the shot clock at 63 (68-byte frames) and 0x04 last.
        /// </summary>
        private static byte[] frame(int nLength, string strClock = "12:34", string strTenths = " ", string strHome = "05", string strVisitor = "03",
            string strPeriod = "2 ", string strShots = "2117", string strPenaltyH1 = "1202:00", string strShotClock = "24")
        {
            // Starts from all spaces so every field left unwritten reads as blank; penalty slots
            // 28 and 42 stay blank and decode to zero time.
            byte[] abFrame = Encoding.ASCII.GetBytes(new string(' ', nLength));
            Action<int, string> put = (nIndex, strText) => Encoding.ASCII.GetBytes(strText).CopyTo(abFrame, nIndex);
            abFrame[0] = 0x01;
            abFrame[nLength - 1] = 0x04;
            put(1, strClock);
            put(7, strTenths);
            put(9, strHome);
            put(11, strVisitor);
            put(15, strShots);
            put(19, strPeriod);
            put(21, strPenaltyH1);
            // A fixed third slot, player "7 " with 1:30, which the first test reads as the first
            // visitor penalty, 90 seconds.
            put(35, "7 01:30");
            // Only the 68-byte frame has the shot clock field, at bytes 63 and 64.
            if (nLength == 68) put(63, strShotClock);
            return abFrame;
        }

        [Fact]
        public void Daktronics_DecodesAFrameSplitAcrossReads_AfterDroppingBytesBeforeTheStart()
        {
            LacrosseController controller = new LacrosseController();
            // Two stray bytes precede the 0x01 start; splitting the 54 bytes at 30 leaves the
            // first call with part of a frame, so it must return false and keep the bytes.
            byte[] abBytes = Encoding.ASCII.GetBytes("xx").Concat(frame(52, strPeriod: "OT")).ToArray();

            Assert.False(controller.Decode(abBytes.Take(30).ToArray()));
            Assert.True(controller.Decode(abBytes.Skip(30).ToArray()));

            Assert.Equal(5, controller.hscore);
            Assert.Equal(3, controller.vscore);
            // The period field "OT" is expected to decode as period 4.
            Assert.Equal(4, controller.period);
            Assert.Equal(21, controller.hshots);
            Assert.Equal(17, controller.vshots);
            Assert.Equal("12", controller.ppH1Player);
            Assert.Equal(2, controller.ppH1Min);
            Assert.Equal("7 ", controller.ppV1Player);
            Assert.Equal(90, controller.ppV1Min * 60 + controller.ppV1Sec);
            Assert.Equal(0, controller.ppH2Min + controller.ppH2Sec);
            Assert.Equal(12 * 60 + 34, controller.minutes * 60 + controller.seconds);
        }

        [Fact]
        public void Daktronics2_ChosenByName_DecodesTwoFramesBackToBack_WithTheShotClock()
        {
            LacrosseController controller = new LacrosseController();
            controller.SetController("Daktronics2");
            // An unknown name after a valid one is expected to leave Daktronics2 selected.
            controller.SetController("Unknown");
            Assert.Equal(LacrosseController.ControllerType.Daktronics2, controller.controllerType);
            controller.VerboseLog = true;

            // Both frames arrive in one read; this call decodes the first (shot clock "24") and
            // holds the second for the empty-array call below.
            Assert.True(controller.Decode(frame(68).Concat(frame(68, strClock: "00:09", strTenths: "3", strShotClock: "05")).ToArray()));
            Assert.Equal("24", controller.shotclock);
            Assert.True(controller.Decode(new byte[0]));
            // "05" is expected as "5", without the leading zero.
            Assert.Equal("5", controller.shotclock);
            // Clock "00:09" with tenths "3" gives 9 seconds and 3 tenths: 9 * 10 + 3 = 93.
            Assert.Equal(93, controller.seconds * 10 + controller.seconds10);
            // Both frames are used up, so an empty read now yields nothing.
            Assert.False(controller.Decode(new byte[0]));

            Assert.Contains(controller.GetMessages(true), message => message.Contains("Shotclock=5"));
            Assert.Empty(controller.GetMessages(false));
            Assert.True(controller.Decode(frame(68, strShotClock: "30")));
            Assert.DoesNotContain(controller.GetMessages(true), message => message.Contains("Removed"));
        }

        [Fact]
        public void Decode_SetsTheDirtyFlagsOnlyOnChange_AndHonoursManualShotsAndPeriod()
        {
            LacrosseController controller = new LacrosseController();
            Assert.True(controller.Decode(frame(52)));
            Assert.True(controller.hscoreDirty && controller.periodDirty && controller.clockDirty && controller.ppH1PlayerDirty);

            // Only the home score moves, from 05 to 06, so only hscoreDirty may be set.
            Assert.True(controller.Decode(frame(52, strHome: "06")));
            Assert.True(controller.hscoreDirty);
            Assert.False(controller.vscoreDirty || controller.periodDirty || controller.clockDirty || controller.hshotsDirty || controller.ppH1Dirty);

            // With both manual flags on, the frame's period 3 and shots 30/30 are ignored: period
            // stays 2, home shots stay 21, and neither is marked dirty.
            controller.shotsManual = controller.periodManual = true;
            Assert.True(controller.Decode(frame(52, strPeriod: "3 ", strShots: "3030")));
            Assert.Equal(2, controller.period);
            Assert.Equal(21, controller.hshots);
            Assert.False(controller.periodDirty || controller.hshotsDirty);
        }

        [Fact]
        public void Decode_KeepsTheLastPlayerForABlankField_AndClearsTheTimeOfABlankPenalty()
        {
            LacrosseController controller = new LacrosseController();
            Assert.True(controller.Decode(frame(52)));
            // A blank player field with time 01:15 keeps player "12" without marking it dirty, but
            // takes the time: 1 * 60 + 15 = 75.
            Assert.True(controller.Decode(frame(52, strPenaltyH1: "  01:15")));
            Assert.Equal("12", controller.ppH1Player);
            Assert.False(controller.ppH1PlayerDirty);
            Assert.Equal(75, controller.ppH1Min * 60 + controller.ppH1Sec);

            // A fully blank slot clears the time to zero and marks the penalty dirty.
            Assert.True(controller.Decode(frame(52, strPenaltyH1: "       ")));
            Assert.True(controller.ppH1Dirty);
            Assert.Equal(0, controller.ppH1Min + controller.ppH1Sec);
        }

        [Fact]
        public void Decode_ReadsTenthsOnlyInTheLastMinute_AndMarksATenthsChangeOnlyWithClockResolution10ths()
        {
            LacrosseController controller = new LacrosseController();
            // At 1:05 the tenths digit 4 is ignored and seconds10 stays 0; the next frame at 0:42
            // shows tenths are read only under a minute.
            Assert.True(controller.Decode(frame(52, strClock: "01:05", strTenths: "4")));
            Assert.Equal(0, controller.seconds10);

            Assert.True(controller.Decode(frame(52, strClock: "00:42", strTenths: "7")));
            Assert.Equal(7, controller.seconds10);
            // The same mm:ss with tenths 7 then 6 still marks the clock dirty while
            // clockResolution10ths is on.
            Assert.True(controller.Decode(frame(52, strClock: "00:42", strTenths: "6")));
            Assert.True(controller.clockDirty);
            Assert.Equal(6, controller.seconds10);

            // With it off, a tenths-only change from 6 to 5 leaves clockDirty clear.
            controller.clockResolution10ths = false;
            Assert.True(controller.Decode(frame(52, strClock: "00:42", strTenths: "5")));
            Assert.False(controller.clockDirty);
        }

        [Theory]
        [InlineData("Daktronics", 52)]
        [InlineData("Daktronics2", 68)]
        public void Decode_DropsAFrameWithANonNumericPenaltyTime_AndATruncatedFrame_ThenDecodesTheNextFrame(string strController, int nLength)
        {
            LacrosseController controller = new LacrosseController();
            controller.SetController(strController);
            // Non-numeric penalty minutes make the whole frame rejected and set errMsg.
            Assert.False(controller.Decode(frame(nLength, strPenaltyH1: "12ab:00")));
            Assert.NotEmpty(controller.errMsg);

            // A 30-byte piece of a frame runs straight into a whole one; this call returns false,
            // and the empty read after it decodes the whole frame, giving home score 7.
            Assert.False(controller.Decode(frame(nLength).Take(30).Concat(frame(nLength, strHome: "07")).ToArray()));
            Assert.True(controller.Decode(new byte[0]));
            Assert.Equal(7, controller.hscore);
        }
    }
}
