/*
 * Playback graph for one file. The constructor adds a FileSource for the path and an audio
 * renderer, connects them, and keeps both as CaptureFilterHandle objects. ReleasePlayerFilters
 * disposes those before the base class releases the graph. Position, length and rate go through
 * Source, which looks the FileSource up on each use; positions are whole milliseconds, and the
 * TimeSpan helpers convert them at 10,000 ticks per millisecond. The static helpers test a file's
 * bytes against groups of index, size, hex mask and hex value.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using MediaHostStub;

namespace RokuonsanCore
{
    internal partial class Player : GraphBase
    {
        private string _path;

        private double _rate;

        public string Path
        {
            get
            {
                string path;
                path = _path;
                return path;
            }
        }

        public double Rate
        {
            get
            {
                double rate;
                rate = _rate;
                return rate;
            }
            set
            {
                // IMediaSeeking::SetRate
                try
                {
                    Source.Rate = value;
                }
                catch (Exception exception)
                {
                    throw ToGraphException(exception);
                }

                // Stored only after Source accepts the new rate, so a failure leaves the old
                // value; it starts at 1.0.
                _rate = value;
            }
        }

        /// <summary>
        /// Owned by this player and released in ReleasePlayerFilters.
        /// </summary>
        private CaptureFilterHandle _source;

        private CaptureFilterHandle _renderer;

        /// <summary>
        /// Builds the playback graph for path (file source → audio renderer on outputDevice).
        /// The stand-in host reads PCM WAVE and MP3 files.
        /// </summary>
        public unsafe Player(string path, string outputDevice)
        {
            _path = path;
            _rate = 1.0;
            try
            {
                // IGraphBuilder::RenderFile
                FileSource source = new FileSource(path);
                // The source goes into the graph first; AddAudioRenderer adds the renderer itself,
                // and then Connect joins the two.
                Graph.AddFilter(source, path);
                _source = new CaptureFilterHandle(ComCookie.Wrap<NativeValueType8>(source));
                _renderer = AddAudioRenderer(outputDevice);
                // The renderer filter is recovered from its handle's raw pointer.
                Graph.Connect(source, ComCookie.Get<Filter>(CaptureFilterHandle.op_PointerDereference(_renderer)));
            }
            catch (Exception exception)
            {
                // Dispose copes with fields that are still null. A failure at any step therefore
                // releases whatever was created, including the base graph, before the
                // GraphException leaves.
                Dispose();
                throw ToGraphException(exception);
            }
        }

        private unsafe FileSource Source
        {
            get
            {
                // Looks the source up again on every access instead of using _source.
                return ComCookie.Get<FilterGraph>(MediaSeeking).Find<FileSource>();
            }
        }

        /// <summary>
        /// Position in milliseconds.
        /// </summary>
        public long GetPosition()
        {
            // The cast drops the fraction, so 1234.9 ms reads as 1234.
            return (long)Source.Position.TotalMilliseconds;
        }

        public void SetPosition(long position)
        {
            try
            {
                // For example, 90000 moves playback to 1 min 30 s.
                Source.Position = TimeSpan.FromMilliseconds(position);
            }
            catch (Exception exception)
            {
                throw ToGraphException(exception);
            }
        }

        /// <summary>
        /// Length in milliseconds.
        /// </summary>
        public long GetMaxPosition()
        {
            return (long)Source.Duration.TotalMilliseconds;
        }

        /// <summary>
        /// Toggles between paused and running.
        /// </summary>
        public unsafe void Pause()
        {
            try
            {
                // From Stopped or Running this pauses; only Paused goes back to running.
                if (GetIsPaused())
                {
                    ComCookie.Get<FilterGraph>(MediaControl).Run();
                }
                else
                {
                    ComCookie.Get<FilterGraph>(MediaControl).Pause();
                }
            }
            catch (Exception exception)
            {
                throw ToGraphException(exception);
            }
        }

        /// <summary>
        /// Releases the player's own filters.
        /// </summary>
        private void ReleasePlayerFilters()
        {
            // Each handle is disposed once and its field nulled, so a second Dispose skips it.
            if (_source != null)
            {
                ((IDisposable)_source).Dispose();
                _source = null;
            }

            if (_renderer != null)
            {
                ((IDisposable)_renderer).Dispose();
                _renderer = null;
            }
        }

        public TimeSpan GetPlayTime()
        {
            TimeSpan result;
            long position = GetPosition();
            // At 10,000 ticks per millisecond, position 1500 gives 15,000,000 ticks, which is 1.5
            // s. Sub-millisecond precision is already gone in GetPosition.
            TimeSpan playTime = (new TimeSpan(position * 10000L));

            result = playTime;
            return result;
        }

        public TimeSpan GetMaxPlayTime()
        {
            TimeSpan result;
            long maxPosition = GetMaxPosition();
            TimeSpan maxPlayTime = new TimeSpan(maxPosition * 10000L);
            result = maxPlayTime;
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private static bool ArrayCompare(byte[] buff1, byte[] buff2)
        {
            // Compares only up to the shorter array. Arrays of different lengths whose common
            // bytes are equal therefore give true, so a short value matches on a prefix.
            for (int i = 0; i != buff1.Length && i != buff2.Length; i++)
            {
                if (buff1[i] != buff2[i])
                {
                    return false;
                }
            }

            return true;
        }

        private static byte CharToByte([MarshalAs(UnmanagedType.U2)] char c)
        {
            byte value;
            // Converts one hex digit to its value, accepting '0'-'9', 'a'-'f' and 'A'-'F'; any
            // other character counts as 0.
            if (c >= 0x30 && 0x39 >= c)
            {
                value = (byte)((c - 0x30));
            }
            else if (c >= 0x61 && 0x66 >= c)
            {
                value = (byte)(((c - 0x61) + 10));
            }
            else if (c >= 0x41 && 0x46 >= c)
            {
                value = (byte)(((c - 0x41) + 10));
            }
            else
            {
                value = 0;
            }

            return value;
        }

        private static byte[] StringToByteBuff(string text)
        {
            byte[] buff = null;

            // Two hex characters per byte, so "1F0A" gives {0x1F, 0x0A}, and an empty string gives
            // an empty array. CheckByte rejects odd-length text before calling this.
            buff = new byte[text.Length / 2];
            for (int i = 0; i != text.Length; i++)
            {
                if ((i % 2) == 0)
                {
                    // Even positions set the high nibble, and odd positions add the low nibble
                    // into the same byte.
                    buff[i / 2] = (byte)((CharToByte(text[i]) << 4));
                }
                else
                {
                    buff[i / 2] = (byte)((buff[i / 2] + CharToByte(text[i])));
                }
            }

            return buff;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private static bool FileHeaderCompare(FileStream file, int index, int size, byte[] mask, byte[] val)
        {
            byte[] buff = null;
            if (index >= 0)
            {
                // A non-negative index counts from the start, and the index plus size bytes must
                // fit within the file.
                if ((index + size) > file.Length)
                {
                    return false;
                }

                file.Position = index;
            }
            else
            {
                // A negative index counts back from the end. With a 100-byte file, index -4 and
                // size 4 start at byte 96; the read must end by the end of the file, so size may
                // not exceed -index.
                if (file.Length + index < 0 || (file.Length + index + size) > file.Length)
                {
                    return false;
                }

                file.Position = file.Length + index;
            }

            buff = new byte[size];
            file.Read(buff, 0, size);
            // The mask applies up to the shorter of the buffer and the mask, and bytes past the
            // mask stay unmasked.
            for (int i = 0; i != buff.Length && i != mask.Length; i++)
            {
                buff[i] = (byte)((buff[i] & mask[i]));
            }

            return ArrayCompare(buff, val);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private static bool CheckByte(FileStream file, string[] aray)
        {
            byte[] mask, val;
            int index, size;

            // Entries come in groups of four: index, size, mask hex, value hex. Only i that are
            // multiples of 4 start a group, and a trailing group of fewer than four is ignored.
            // For {"8","2","FF00","1200"}, bytes 8 and 9 are read, the mask clears byte 9, and the
            // group matches when byte 8 is 0x12.
            for (int i = 0; (i + 3) < aray.Length; i++)
            {
                if ((i % 4) != 0)
                {
                    continue;
                }

                try
                {
                    index = int.Parse(aray[i]);
                    size = int.Parse(aray[i + 1]);
                }
                catch (FormatException)
                {
                    // A non-numeric index or size gives false rather than an exception.
                    return false;
                }

                if ((aray[i + 2].Length % 2) != 0)
                {
                    return false;
                }

                if ((aray[i + 3].Length % 2) != 0)
                {
                    return false;
                }

                mask = StringToByteBuff(aray[i + 2]);
                val = StringToByteBuff(aray[i + 3]);
                // Every group must match; an empty array returns true.
                if (FileHeaderCompare(file, index, size, mask, val) == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// ReleasePlayerFilters runs first, and base.Dispose still runs in the finally block if it throws.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleasePlayerFilters();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
