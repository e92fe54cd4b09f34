/*
 * Turns a byte stream from a scoreboard controller into lacrosse game state held in public fields.
 * Callers pass each chunk of received bytes to Decode, which appends them to a shared buffer and
 * runs the decoder for the selected controller type. Each decoder takes at most one fixed-length
 * frame per call from the front of that buffer and reads two-character ASCII fields at fixed
 * offsets. A field whose value changes sets its matching dirty flag, and Decode clears all dirty
 * flags at the start of each call, so callers must read them after a call and before the next one.
 * When VerboseLog is set, a bounded log of timestamped messages is kept and can be read with
 * GetMessages.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace MineRia 
{
    /// <summary>
    /// Game state lives in public fields that callers read after each Decode and may write between
    /// calls. While shotsManual or periodManual is set, decoding leaves the shots or period values
    /// that the caller wrote.
    /// </summary>
    public class LacrosseController
    {
        /// <summary>
        /// The members start at 1, so the enum's default value of 0 names no member; the field
        /// below is therefore set to Daktronics explicitly.
        /// </summary>
        public enum ControllerType
        {
            Daktronics = 1,
            Daktronics2,
        }
        /// <summary>
        /// Picks the decoder Decode runs, and with it the expected frame length of 52 or 68 bytes.
        /// Bytes already buffered when this changes are read under the new layout.
        /// </summary>
        public ControllerType controllerType = ControllerType.Daktronics;
        /// <summary>
        /// When false, a change in tenths alone does not set clockDirty. Tenths are still stored
        /// whenever minutes or seconds change while the clock is under one minute.
        /// </summary>
        public bool clockResolution10ths = true;

        /// <summary>
        /// Change flags. Every flag ending in Dirty is cleared at the start of each Decode and is
        /// set when a decoded value differs from the stored one. shotsManual and periodManual are
        /// never cleared here; while set, the decoders skip the shots or period field.
        /// </summary>
        public bool
             vscoreDirty
           , hscoreDirty
           , periodDirty
           , clockDirty
           , vshotsDirty
           , hshotsDirty
           , ppH1Dirty
           , ppH2Dirty
           , ppV1Dirty
           , ppV2Dirty
           , shotsManual
           , periodManual;

        /// <summary>
        /// Last decoded values. Scores, shots and period keep their old value when their field
        /// cannot be parsed, but unparseable clock minutes or seconds read as 0. seconds10 is
        /// updated only while minutes is 0, and a power-play timer returns to 0:00 when its minutes
        /// field is blank.
        /// </summary>
        public int
            vscore
          , hscore
          , period
          , minutes
          , seconds
          , seconds10
          , vshots
          , hshots
          , ppH1Min
          , ppH1Sec
          , ppH2Min
          , ppH2Sec
          , ppV1Min
          , ppV1Sec
          , ppV2Min
          , ppV2Sec
          ;

        /// <summary>
        /// These flags are cleared with the others at the start of each Decode. Only the
        /// Daktronics2 decoder ever sets shotclockDirty.
        /// </summary>
        public bool 
              ppH1PlayerDirty
            , ppH2PlayerDirty
            , ppV1PlayerDirty
            , ppV2PlayerDirty
            , shotclockDirty
            ;

        /// <summary>
        /// Player fields hold the raw two characters from the frame, untrimmed, and a blank field
        /// leaves the previous player in place. shotclock holds the shot clock as a decimal string
        /// without a leading zero and is filled only by Daktronics2.
        /// </summary>
        public string 
              ppV1Player = string.Empty
            , ppV2Player = string.Empty
            , ppH1Player = string.Empty
            , ppH2Player = string.Empty
            , shotclock = string.Empty
            ; 

        /// <summary>
        /// Holds the message of an exception caught while decoding in the current call, or empty.
        /// It is reset on every Decode.
        /// </summary>
        public string 
              errMsg = string.Empty;

        /// <summary>
        /// Timestamped log lines, capped in size by addMessage.
        /// </summary>
        List<string> m_lstMsgs = new List<string>();
        /// <summary>
        /// Bytes received but not yet consumed. Frames are always read from index 0, and a partial
        /// frame stays here until later calls complete it.
        /// </summary>
        List<byte> m_serialBuffer = new List<byte>();
        public bool VerboseLog = false;
        /// <summary>
        /// Returns a copy, so later logging does not change the caller's list. With bClear set, the
        /// stored log is emptied after the copy is taken.
        /// </summary>
        public List<string> GetMessages(bool bClear)
        {
            List<string> lstMsgs = new List<string>();
            lstMsgs.AddRange(m_lstMsgs);
            if (bClear) m_lstMsgs.Clear();
            return lstMsgs;
        }

        /// <summary>
        /// Uses a 12-hour clock with hundredths and no AM/PM marker, so morning and evening times
        /// look alike.
        /// </summary>
        private string curTimeStamp()
        {
            return DateTime.Now.ToString("hh:mm:ss.ff");
        }

        /// <summary>
        /// Lines take the form source[time]: message. Once the count passes 2000, the oldest 500
        /// are dropped, so 2001 entries become 1501.
        /// </summary>
        private void addMessage(string strSrc, string strMsg)
        {
            m_lstMsgs.Add(strSrc + "[" + curTimeStamp() + "]: " + strMsg);
            if (m_lstMsgs.Count > 2000)
                m_lstMsgs.RemoveRange(0, 500);
        }
        /// <summary>
        /// These names are the exact strings that SetController accepts.
        /// </summary>
        public List<string> EnumControllers()
        {
            return new List<string>
            {
                "Daktronics", "Daktronics2"
            };
        }
        /// <summary>
        /// Matching is exact and case-sensitive. Any other name leaves controllerType unchanged and
        /// raises no error.
        /// </summary>
        public void SetController(string _controller)
        {
            switch (_controller)
            {
                case "Daktronics":
                    controllerType = ControllerType.Daktronics;
                    break;
                case "Daktronics2":
                    controllerType = ControllerType.Daktronics2;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns true only if one frame was decoded and removed. Each call consumes at most one
        /// frame, so when a chunk holds several frames the rest stay buffered. Calling again with
        /// an empty array decodes the next buffered frame without adding bytes.
        /// </summary>
        public bool Decode(byte[] buffer)
        {
            // The dirty flags describe only the frame decoded in this call, so they are reset
            // before any parsing.
            vscoreDirty = hscoreDirty = periodDirty = shotclockDirty = clockDirty = vshotsDirty = hshotsDirty =
                ppH1Dirty = ppH2Dirty = ppV1Dirty = ppV2Dirty = false;

            ppH1PlayerDirty = ppH2PlayerDirty = ppV1PlayerDirty = ppV2PlayerDirty = false;

            // Because of this reset, errMsg reports only a failure from this call.
            errMsg = string.Empty;
            // Bytes are appended even when no frame completes, so a frame split across several
            // reads is joined here.
            for (int i = 0; i < buffer.Length; ++i)
                m_serialBuffer.Add(buffer[i]);

            // A controllerType value outside the two members falls through to the return false
            // below, and its bytes stay buffered.
            switch (controllerType)
            {
                case ControllerType.Daktronics:
                    return DecodeDaktronics();
                case ControllerType.Daktronics2:
                    return DecodeDaktronics2();
            }

            return false;
        }
        /// <summary>
        /// Handles one 52-byte frame per call: a 0x01 start byte at index 0 and a 0x04 end byte at
        /// index 51. Returns true only when a frame was decoded and removed. A start byte whose end
        /// byte is out of place, and a frame that fails to decode, are dropped; short input waits for
        /// the next call.
        /// </summary>
        private bool DecodeDaktronics()
        {
            // With less than a full frame, nothing is consumed and the bytes wait for more input.
            if (m_serialBuffer.Count < 52)
                return false;

            // Realigns the buffer on the next start byte. If no 0x01 follows, nothing is removed
            // here. The try block below then removes nothing either, because byte 0 is not 0x01.
            if (m_serialBuffer[0] != 0x01)
            {
                // The search starts at index 1, so i is either -1 or at least 1; the i > 0 test
                // excludes only the not-found case.
                int i = m_serialBuffer.IndexOf(0x01, 1);
                if (i > 0)
                {
                    // The logged range is inclusive: for example, i = 5 logs [0, 4] and shows
                    // those five bytes as text.
                    if (VerboseLog) addMessage("DAK", "Removed [0, " + (i - 1).ToString() + "] - '" + System.Text.Encoding.UTF8.GetString(m_serialBuffer.GetRange(0, i).ToArray()) + "'");

                    m_serialBuffer.RemoveRange(0, i);
                    // Trimming can leave the frame incomplete again, in which case a later call
                    // finishes it.
                    if (m_serialBuffer.Count < 52)
                        return false;
                }
            }

            try
            {
                // Both markers must match. A start byte whose end byte is out of place is dropped,
                // so the next call realigns on the following start byte.
                if (m_serialBuffer[0] == 0x01 && m_serialBuffer[51] == 0x04)
                {
                    // Convert.ToChar maps each byte to the char with the same code. Bytes 9-10
                    // feed hscore and bytes 11-12 feed vscore. int.TryParse accepts surrounding
                    // whitespace, so " 7" gives 7, while "  " fails and leaves the score
                    // unchanged.
                    string strTmp = Convert.ToChar(m_serialBuffer[9]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[10]).ToString();

                    int value;
                    if (int.TryParse(strTmp, out value))
                        if (hscore != value)
                        {
                            hscore = value;
                            hscoreDirty = true;
                            if (VerboseLog) addMessage("DAK", "HScore=" + hscore.ToString());
                        }

                    strTmp = Convert.ToChar(m_serialBuffer[11]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[12]).ToString();
                    if (int.TryParse(strTmp, out value))
                        if (vscore != value)
                        {
                            vscore = value;
                            vscoreDirty = true;
                            if (VerboseLog) addMessage("DAK", "VScore=" + vscore.ToString());
                        }

                    // Bytes 19-20 hold the period. "OT" maps to 4, anything unparseable maps to 0,
                    // and 0 is never stored, so a blank field keeps the current period. The whole
                    // step is skipped while periodManual is set.
                    if (!periodManual)
                    {
                        strTmp = Convert.ToChar(m_serialBuffer[19]).ToString();
                        strTmp += Convert.ToChar(m_serialBuffer[20]).ToString();
                        if (strTmp == "OT") value = 4;
                        else if (!int.TryParse(strTmp, out value)) value = 0;

                        if (value > 0 && period != value)
                        {
                            period = value;
                            periodDirty = true;
                            if (VerboseLog) addMessage("DAK", "Period=" + period.ToString());
                        }
                    }

                    // Bytes 15-16 feed hshots and bytes 17-18 feed vshots. An unparseable field
                    // keeps the old count, and the step is skipped while shotsManual is set.
                    if (!shotsManual)
                    {
                        strTmp = Convert.ToChar(m_serialBuffer[15]).ToString();
                        strTmp += Convert.ToChar(m_serialBuffer[16]).ToString();
                        if (int.TryParse(strTmp, out value))
                            if (hshots != value)
                            {
                                hshots = value;
                                hshotsDirty = true;
                                if (VerboseLog) addMessage("DAK", "HShots=" + hshots.ToString());
                            }

                        strTmp = Convert.ToChar(m_serialBuffer[17]).ToString();
                        strTmp += Convert.ToChar(m_serialBuffer[18]).ToString();
                        if (int.TryParse(strTmp, out value))
                            if (vshots != value)
                            {
                                vshots = value;
                                vshotsDirty = true;
                                if (VerboseLog) addMessage("DAK", "VShots=" + vshots.ToString());
                            }
                    }

                    // ppMin and ppSec are scratch values, reused for all four power-play timers
                    // and then for the game clock.
                    int ppMin = 0;
                    int ppSec = 0;

                    // Each power-play slot has a player field, a minutes field and a seconds
                    // field, with one unread byte between minutes and seconds. Slot one uses bytes
                    // 21-22, 23-24 and 26-27, and each following slot is seven bytes later, ending
                    // at byte 48.
                    strTmp = Convert.ToChar(m_serialBuffer[21]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[22]).ToString();
                    // Whitespace-only player text is ignored, so the previous player stays.
                    // Otherwise the untrimmed two characters are stored, so " 9" stays " 9".
                    if (strTmp.Trim().Length > 0)
						if (ppH1Player != strTmp)
                        {
                            ppH1Player = strTmp;
                            ppH1PlayerDirty = true;
                            if (VerboseLog) addMessage("DAK", "PPH1Player=" + ppH1Player);
                        }

                    strTmp = Convert.ToChar(m_serialBuffer[23]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[24]).ToString();
                    // Only the minutes field decides whether the timer is active. If minutes are
                    // present but the seconds field is blank, that field also throws. For example,
                    // minutes " 2" and seconds "00" give 2:00.
                    if (strTmp.Trim().Length > 0)
                    {
                        // Convert.ToInt16 throws on non-numeric text. The catch below records the
                        // message, drops the frame and the method returns false.
                        ppMin = Convert.ToInt16(strTmp);
                        strTmp = Convert.ToChar(m_serialBuffer[26]).ToString();
                        strTmp += Convert.ToChar(m_serialBuffer[27]).ToString();
                        ppSec = Convert.ToInt16(strTmp);

                        if (ppH1Min != ppMin || ppH1Sec != ppSec)
                        {
                            ppH1Min = ppMin;
                            ppH1Sec = ppSec;
                            ppH1Dirty = true;
                            if (VerboseLog) addMessage("DAK", "PPH1=" + ppH1Min.ToString("00") + ":" + ppH1Sec.ToString("00"));
                        }
                    }
                    else if (ppH1Min != 0 || ppH1Sec != 0)
                    {
                        ppH1Min = 0;
                        ppH1Sec = 0;
                        ppH1Dirty = true;
                        if (VerboseLog) addMessage("DAK", "PPH1=" + ppH1Min.ToString("00") + ":" + ppH1Sec.ToString("00"));
                    }

                    // The second slot follows the same rules as the first, shifted by seven bytes.
                    strTmp = Convert.ToChar(m_serialBuffer[28]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[29]).ToString();
                    if (strTmp.Trim().Length > 0)
						if (ppH2Player != strTmp)
                        {
                            ppH2Player = strTmp;
                            ppH2PlayerDirty = true;
                            if (VerboseLog) addMessage("DAK", "PPH2Player=" + ppH2Player);
                        }

                    strTmp = Convert.ToChar(m_serialBuffer[30]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[31]).ToString();
                    if (strTmp.Trim().Length > 0)
                    {
                        // If this throws, the catch drops the whole frame, but values already set
                        // earlier in this frame stay set.
                        ppMin = Convert.ToInt16(strTmp);
                        strTmp = Convert.ToChar(m_serialBuffer[33]).ToString();
                        strTmp += Convert.ToChar(m_serialBuffer[34]).ToString();
                        ppSec = Convert.ToInt16(strTmp);

                        if (ppH2Min != ppMin || ppH2Sec != ppSec)
                        {
                            ppH2Min = ppMin;
                            ppH2Sec = ppSec;
                            ppH2Dirty = true;
                            if (VerboseLog) addMessage("DAK", "PPH2=" + ppH2Min.ToString("00") + ":" + ppH2Sec.ToString("00"));
                        }
                    }
                    else if (ppH2Min != 0 || ppH2Sec != 0)
                    {
                        ppH2Min = 0;
                        ppH2Sec = 0;
                        ppH2Dirty = true;
                        if (VerboseLog) addMessage("DAK", "PPH2=" + ppH2Min.ToString("00") + ":" + ppH2Sec.ToString("00"));
                    }

                    // The third slot uses bytes 35-36, 37-38 and 40-41.
                    strTmp = Convert.ToChar(m_serialBuffer[35]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[36]).ToString();
                    if (strTmp.Trim().Length > 0)
						if (ppV1Player != strTmp)
                        {
                            ppV1Player = strTmp;
                            ppV1PlayerDirty = true;
                            if (VerboseLog) addMessage("DAK", "PPV1Player=" + ppV1Player);
                        }

                    strTmp = Convert.ToChar(m_serialBuffer[37]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[38]).ToString();
                    if (strTmp.Trim().Length > 0)
                    {
                        ppMin = Convert.ToInt16(strTmp);
                        strTmp = Convert.ToChar(m_serialBuffer[40]).ToString();
                        strTmp += Convert.ToChar(m_serialBuffer[41]).ToString();
                        ppSec = Convert.ToInt16(strTmp);

                        if (ppV1Min != ppMin || ppV1Sec != ppSec)
                        {
                            ppV1Min = ppMin;
                            ppV1Sec = ppSec;
                            ppV1Dirty = true;
                            if (VerboseLog) addMessage("DAK", "PPV1=" + ppV1Min.ToString("00") + ":" + ppV1Sec.ToString("00"));
                        }
                    }
                    else if (ppV1Min != 0 || ppV1Sec != 0)
                    {
                        ppV1Min = 0;
                        ppV1Sec = 0;
                        ppV1Dirty = true;
                        if (VerboseLog) addMessage("DAK", "PPV1=" + ppV1Min.ToString("00") + ":" + ppV1Sec.ToString("00"));
                    }

                    // The fourth slot uses bytes 42-43, 44-45 and 47-48.
                    strTmp = Convert.ToChar(m_serialBuffer[42]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[43]).ToString();
                    if (strTmp.Trim().Length > 0)
						if (ppV2Player != strTmp)
                        {
                            ppV2Player = strTmp;
                            ppV2PlayerDirty = true;
                            if (VerboseLog) addMessage("DAK", "PPV2Player=" + ppV2Player);
                        }

                    strTmp = Convert.ToChar(m_serialBuffer[44]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[45]).ToString();
                    if (strTmp.Trim().Length > 0)
                    {
                        ppMin = Convert.ToInt16(strTmp);
                        strTmp = Convert.ToChar(m_serialBuffer[47]).ToString();
                        strTmp += Convert.ToChar(m_serialBuffer[48]).ToString();
                        ppSec = Convert.ToInt16(strTmp);

                        if (ppV2Min != ppMin || ppV2Sec != ppSec)
                        {
                            ppV2Min = ppMin;
                            ppV2Sec = ppSec;
                            ppV2Dirty = true;
                            if (VerboseLog) addMessage("DAK", "PPV2=" + ppV2Min.ToString("00") + ":" + ppV2Sec.ToString("00"));
                        }
                    }
                    else if (ppV2Min != 0 || ppV2Sec != 0)
                    {
                        ppV2Min = 0;
                        ppV2Sec = 0;
                        ppV2Dirty = true;
                        if (VerboseLog) addMessage("DAK", "PPV2=" + ppV2Min.ToString("00") + ":" + ppV2Sec.ToString("00"));
                    }

                    // The game clock takes minutes from bytes 1-2 and seconds from bytes 4-5.
                    // Unparseable text reads as 0 here, unlike the scores, which keep their old
                    // value.
                    int clockSeconds10 = 0;
                    strTmp = Convert.ToChar(m_serialBuffer[1]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[2]).ToString();
                    if (!int.TryParse(strTmp, out ppMin))
                        ppMin = 0;
                    strTmp = Convert.ToChar(m_serialBuffer[4]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[5]).ToString();
                    if (!int.TryParse(strTmp, out ppSec))
                        ppSec = 0;

                    // Under one minute, byte 7 supplies tenths of a second. For example, minutes
                    // "00", seconds "45" and byte 7 '3' give 0:45.3.
                    if (ppMin == 0)
                    {
                        strTmp = Convert.ToChar(m_serialBuffer[7]).ToString();
                        if (!int.TryParse(strTmp, out clockSeconds10))
                            clockSeconds10 = 0;
                        // With clockResolution10ths false, a change in tenths alone, such as
                        // 0:45.3 to 0:45.2, neither sets clockDirty nor stores the new tenths.
                        if (this.minutes != ppMin || this.seconds != ppSec || (clockResolution10ths && this.seconds10 != clockSeconds10))
                        {
                            this.minutes = ppMin;
                            this.seconds = ppSec;
                            this.seconds10 = clockSeconds10;
                            clockDirty = true;
                            if (VerboseLog) addMessage("DAK", "Clock=" + this.minutes.ToString("00") + ":" + this.seconds.ToString("00") + "." + this.seconds10.ToString("0"));
                        }
                    }
                    else if (this.minutes != ppMin || this.seconds != ppSec)
                    {
                        // At one minute or more, tenths are not read, and seconds10 keeps whatever
                        // was last stored.
                        this.minutes = ppMin;
                        this.seconds = ppSec;
                        clockDirty = true;
                        if (VerboseLog) addMessage("DAK", "Clock=" + this.minutes.ToString("00") + ":" + this.seconds.ToString("00"));
                    }
                    if (VerboseLog) addMessage("DAK", "Done - Clearing '" + System.Text.Encoding.UTF8.GetString(m_serialBuffer.GetRange(0, 52).ToArray()) + "'");
                    // The frame is removed only after every field has been read, so a throw above
                    // leaves the frame for the catch to remove.
                    m_serialBuffer.RemoveRange(0, 52);

                    return true;
                }
                else if (m_serialBuffer[0] == 0x01)
                    m_serialBuffer.RemoveAt(0);
            }
            catch (Exception e)
            {
                // Fields decoded before the exception keep their new values and dirty flags, so a
                // false return does not mean that nothing changed.
                errMsg = e.Message;
                if (VerboseLog) addMessage("DAK", "Error - " + errMsg);
                // The frame that failed is dropped, so it does not block the ones after it.
                m_serialBuffer.RemoveRange(0, 52);
            }

            return false;
        }
        /// <summary>
        /// Follows the same steps as DecodeDaktronics, on a 68-byte frame with 0x04 at index 67.
        /// Fields up to byte 48 sit at the same offsets, bytes 63-64 add the shot clock, and log
        /// lines use the DAK2 source.
        /// </summary>
        private bool DecodeDaktronics2()
        {
            // The frame length here is 68. Realignment and the rules for dropping bytes match the
            // 52-byte decoder.
            if (m_serialBuffer.Count < 68)
                return false;

            if (m_serialBuffer[0] != 0x01)
            {
                int i = m_serialBuffer.IndexOf(0x01, 1);
                if (i > 0)
                {
                    if (VerboseLog) addMessage("DAK2", "Removed [0, " + (i - 1).ToString() + "] - '" + System.Text.Encoding.UTF8.GetString(m_serialBuffer.GetRange(0, i).ToArray()) + "'");
                    m_serialBuffer.RemoveRange(0, i);
                    if (m_serialBuffer.Count < 68)
                        return false;
                }
            }

            try
            {
                // A start byte without 0x04 at index 67 is dropped on its own below, so the next
                // call searches for the following start byte.
                if (m_serialBuffer[0] == 0x01 && m_serialBuffer[67] == 0x04)
                {
                    string strTmp = Convert.ToChar(m_serialBuffer[9]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[10]).ToString();

                    int value;
                    if (int.TryParse(strTmp, out value))
                        if (hscore != value)
                        {
                            hscore = value;
                            hscoreDirty = true;
                            if (VerboseLog) addMessage("DAK2", "HScore=" + hscore.ToString());
                        }

                    strTmp = Convert.ToChar(m_serialBuffer[11]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[12]).ToString();
                    if (int.TryParse(strTmp, out value))
                        if (vscore != value)
                        {
                            vscore = value;
                            vscoreDirty = true;
                            if (VerboseLog) addMessage("DAK2", "VScore=" + vscore.ToString());
                        }

                    // The period rule is the same as in the 52-byte decoder: "OT" gives 4, and a
                    // blank or unreadable field keeps the stored period.
                    if (!periodManual)
                    {
                        strTmp = Convert.ToChar(m_serialBuffer[19]).ToString();
                        strTmp += Convert.ToChar(m_serialBuffer[20]).ToString();
                        if (strTmp == "OT") value = 4;
                        else if (!int.TryParse(strTmp, out value)) value = 0;

                        if (value > 0 && period != value)
                        {
                            period = value;
                            periodDirty = true;
                            if (VerboseLog) addMessage("DAK2", "Period=" + period.ToString());
                        }
                    }

                    if (!shotsManual)
                    {
                        strTmp = Convert.ToChar(m_serialBuffer[15]).ToString();
                        strTmp += Convert.ToChar(m_serialBuffer[16]).ToString();
                        if (int.TryParse(strTmp, out value))
                            if (hshots != value)
                            {
                                hshots = value;
                                hshotsDirty = true;
                                if (VerboseLog) addMessage("DAK2", "HShots=" + hshots.ToString());
                            }

                        strTmp = Convert.ToChar(m_serialBuffer[17]).ToString();
                        strTmp += Convert.ToChar(m_serialBuffer[18]).ToString();
                        if (int.TryParse(strTmp, out value))
                            if (vshots != value)
                            {
                                vshots = value;
                                vshotsDirty = true;
                                if (VerboseLog) addMessage("DAK2", "VShots=" + vshots.ToString());
                            }
                    }

                    int ppMin = 0;
                    int ppSec = 0;

                    // The power-play slots use the same offsets and rules as in the 52-byte frame,
                    // including the throw on non-numeric minutes or seconds.
                    strTmp = Convert.ToChar(m_serialBuffer[21]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[22]).ToString();
                    if (strTmp.Trim().Length > 0)
						if (ppH1Player != strTmp)
                        {
                            ppH1Player = strTmp;
                            ppH1PlayerDirty = true;
                            if (VerboseLog) addMessage("DAK2", "PPH1Player=" + ppH1Player);
                        }

                    strTmp = Convert.ToChar(m_serialBuffer[23]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[24]).ToString();
                    if (strTmp.Trim().Length > 0)
                    {
                        ppMin = Convert.ToInt16(strTmp);
                        strTmp = Convert.ToChar(m_serialBuffer[26]).ToString();
                        strTmp += Convert.ToChar(m_serialBuffer[27]).ToString();
                        ppSec = Convert.ToInt16(strTmp);

                        if (ppH1Min != ppMin || ppH1Sec != ppSec)
                        {
                            ppH1Min = ppMin;
                            ppH1Sec = ppSec;
                            ppH1Dirty = true;
                            if (VerboseLog) addMessage("DAK2", "PPH1=" + ppH1Min.ToString("00") + ":" + ppH1Sec.ToString("00"));
                        }
                    }
                    else if (ppH1Min != 0 || ppH1Sec != 0)
                    {
                        ppH1Min = 0;
                        ppH1Sec = 0;
                        ppH1Dirty = true;
                        if (VerboseLog) addMessage("DAK2", "PPH1=" + ppH1Min.ToString("00") + ":" + ppH1Sec.ToString("00"));
                    }

                    strTmp = Convert.ToChar(m_serialBuffer[28]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[29]).ToString();
                    if (strTmp.Trim().Length > 0)
						if (ppH2Player != strTmp)
                        {
                            ppH2Player = strTmp;
                            ppH2PlayerDirty = true;
                            if (VerboseLog) addMessage("DAK2", "PPH2Player=" + ppH2Player);
                        }

                    strTmp = Convert.ToChar(m_serialBuffer[30]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[31]).ToString();
                    if (strTmp.Trim().Length > 0)
                    {
                        ppMin = Convert.ToInt16(strTmp);
                        strTmp = Convert.ToChar(m_serialBuffer[33]).ToString();
                        strTmp += Convert.ToChar(m_serialBuffer[34]).ToString();
                        ppSec = Convert.ToInt16(strTmp);

                        if (ppH2Min != ppMin || ppH2Sec != ppSec)
                        {
                            ppH2Min = ppMin;
                            ppH2Sec = ppSec;
                            ppH2Dirty = true;
                            if (VerboseLog) addMessage("DAK2", "PPH2=" + ppH2Min.ToString("00") + ":" + ppH2Sec.ToString("00"));
                        }
                    }
                    else if (ppH2Min != 0 || ppH2Sec != 0)
                    {
                        ppH2Min = 0;
                        ppH2Sec = 0;
                        ppH2Dirty = true;
                        if (VerboseLog) addMessage("DAK2", "PPH2=" + ppH2Min.ToString("00") + ":" + ppH2Sec.ToString("00"));
                    }

                    strTmp = Convert.ToChar(m_serialBuffer[35]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[36]).ToString();
                    if (strTmp.Trim().Length > 0 )
						if (ppV1Player != strTmp)
                        {
                            ppV1Player = strTmp;
                            ppV1PlayerDirty = true;
                            if (VerboseLog) addMessage("DAK2", "PPV1Player=" + ppV1Player);
                        }

                    strTmp = Convert.ToChar(m_serialBuffer[37]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[38]).ToString();
                    if (strTmp.Trim().Length > 0)
                    {
                        ppMin = Convert.ToInt16(strTmp);
                        strTmp = Convert.ToChar(m_serialBuffer[40]).ToString();
                        strTmp += Convert.ToChar(m_serialBuffer[41]).ToString();
                        ppSec = Convert.ToInt16(strTmp);

                        if (ppV1Min != ppMin || ppV1Sec != ppSec)
                        {
                            ppV1Min = ppMin;
                            ppV1Sec = ppSec;
                            ppV1Dirty = true;
                            if (VerboseLog) addMessage("DAK2", "PPV1=" + ppV1Min.ToString("00") + ":" + ppV1Sec.ToString("00"));
                        }
                    }
                    else if (ppV1Min != 0 || ppV1Sec != 0)
                    {
                        ppV1Min = 0;
                        ppV1Sec = 0;
                        ppV1Dirty = true;
                        if (VerboseLog) addMessage("DAK2", "PPV1=" + ppV1Min.ToString("00") + ":" + ppV1Sec.ToString("00"));
                    }

                    strTmp = Convert.ToChar(m_serialBuffer[42]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[43]).ToString();
                    if (strTmp.Trim().Length > 0)
						if (ppV2Player != strTmp)
                        {
                            ppV2Player = strTmp;
                            ppV2PlayerDirty = true;
                            if (VerboseLog) addMessage("DAK2", "PPV2Player=" + ppV2Player);
                        }

                    strTmp = Convert.ToChar(m_serialBuffer[44]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[45]).ToString();
                    if (strTmp.Trim().Length > 0)
                    {
                        ppMin = Convert.ToInt16(strTmp);
                        strTmp = Convert.ToChar(m_serialBuffer[47]).ToString();
                        strTmp += Convert.ToChar(m_serialBuffer[48]).ToString();
                        ppSec = Convert.ToInt16(strTmp);

                        if (ppV2Min != ppMin || ppV2Sec != ppSec)
                        {
                            ppV2Min = ppMin;
                            ppV2Sec = ppSec;
                            ppV2Dirty = true;
                            if (VerboseLog) addMessage("DAK2", "PPV2=" + ppV2Min.ToString("00") + ":" + ppV2Sec.ToString("00"));
                        }
                    }
                    else if (ppV2Min != 0 || ppV2Sec != 0)
                    {
                        ppV2Min = 0;
                        ppV2Sec = 0;
                        ppV2Dirty = true;
                        if (VerboseLog) addMessage("DAK2", "PPV2=" + ppV2Min.ToString("00") + ":" + ppV2Sec.ToString("00"));
                    }

                    // The clock rules match the 52-byte decoder, including tenths only under one
                    // minute.
                    int clockSeconds10 = 0;
                    strTmp = Convert.ToChar(m_serialBuffer[1]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[2]).ToString();
                    if (!int.TryParse(strTmp, out ppMin))
                        ppMin = 0;
                    strTmp = Convert.ToChar(m_serialBuffer[4]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[5]).ToString();
                    if (!int.TryParse(strTmp, out ppSec))
                        ppSec = 0;

                    if (ppMin == 0)
                    {
                        strTmp = Convert.ToChar(m_serialBuffer[7]).ToString();
                        if (!int.TryParse(strTmp, out clockSeconds10))
                            clockSeconds10 = 0;
                        if (this.minutes != ppMin || this.seconds != ppSec || (clockResolution10ths && this.seconds10 != clockSeconds10))
                        {
                            this.minutes = ppMin;
                            this.seconds = ppSec;
                            this.seconds10 = clockSeconds10;
                            clockDirty = true;
                            if (VerboseLog) addMessage("DAK2", "Clock=" + this.minutes.ToString("00") + ":" + this.seconds.ToString("00") + "." + this.seconds10.ToString("0"));
                        }
                    }
                    else if (this.minutes != ppMin || this.seconds != ppSec)
                    {
                        this.minutes = ppMin;
                        this.seconds = ppSec;
                        clockDirty = true;
                        if (VerboseLog) addMessage("DAK2", "Clock=" + this.minutes.ToString("00") + ":" + this.seconds.ToString("00"));
                    }
                    // The shot clock comes from bytes 63-64. The parsed number is turned back into
                    // text, so "05" becomes "5" and a blank or unreadable field becomes "0".
                    // Because these strings are compared, "05" and " 5" count as no change.
                    int shotClock = 0;
                    strTmp = Convert.ToChar(m_serialBuffer[63]).ToString();
                    strTmp += Convert.ToChar(m_serialBuffer[64]).ToString();
                    if (!int.TryParse(strTmp, out shotClock))
                        shotClock = 0;
                    strTmp = shotClock.ToString();
                    if (!strTmp.Equals(this.shotclock))
                    {
                        this.shotclock = strTmp;
                        shotclockDirty = true;
                        if (VerboseLog) addMessage("DAK2", "Shotclock=" + this.shotclock);
                    }
                    // Removes exactly one 68-byte frame; any following bytes stay for the next
                    // call.
                    if (VerboseLog) addMessage("DAK2", "Done - Clearing '" + System.Text.Encoding.UTF8.GetString(m_serialBuffer.GetRange(0, 68).ToArray()) + "'");
                    m_serialBuffer.RemoveRange(0, 68);
                    return true;
                }
                else if (m_serialBuffer[0] == 0x01)
                    m_serialBuffer.RemoveAt(0);
            }
            catch (Exception e)
            {
                // As in the 52-byte decoder, updates made before the throw persist, and the whole
                // frame is then dropped.
                errMsg = e.Message;
                if (VerboseLog) addMessage("DAK2", "Error - " + errMsg);
                // The frame that failed is dropped, so it does not block the ones after it.
                m_serialBuffer.RemoveRange(0, 68);
            }

            // Reached when input was short, a start byte was dropped, no start byte could be
            // aligned, or decoding threw.
            return false;
        }
    }
}
