/*
 * Parses a binary property-list byte buffer into a tree of BType values. Load checks the header
 * and the 32-byte trailer, turns the offset table into absolute positions, and then reads the top
 * object. ReadBObjectAt maps an object index to its offset, ReadBObject decodes the marker byte
 * and any extended length, and ReadBType builds the value, recursing through ReadBObjectAt for
 * array and dictionary members. Two thread-static sets carry state across that recursion: the
 * strings already seen in the current load, and the object indexes on the current descent path.
 * Multi-byte fields are big-endian in the buffer and are reversed before BitConverter reads them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PelroBex.Util;

namespace Zallarex.iPhoneBE.Data
{
    /// <summary>
    /// All members are static, and the per-load state is kept in thread-static fields, so each
    /// thread has its own string set and its own in-progress set.
    /// </summary>
    public class BTypeBinaryLoader
    {
        /// <summary>The bplist header chunk.</summary>
        private static readonly byte[] BINARY_START_IMPLICIT = Encoding.ASCII.GetBytes("bplist");
        /// <summary>The bplist version chunk that follows the header.</summary>
        private static readonly byte[] BINARY_START_EXPLICIT = Encoding.ASCII.GetBytes("00");
        /// <summary>The bplist footer chunk.</summary>
        private static readonly byte[] BINARY_END = 
			new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>The epoch used for dates read from binary plists.</summary>
        public static readonly DateTime EPOCH = new DateTime(2001, 1, 1);

        /// <summary>A set of strings (their bytes as hex) that the current load on this thread has read.</summary>
        [ThreadStatic]
        private static Dictionary<string, int> distinctStrings;

        /// <summary>Object indexes currently being dereferenced on this thread.</summary>
        [ThreadStatic]
        private static HashSet<uint> objectsInProgress;

        /// <summary>Returns whether the given buffer is a Binary PList buffer.</summary>
        public static bool IsPListBinary(byte[] data)
        {
            // The header must sit at offset 0; a match that ArrayIndexInArray reports at any other
            // position counts as a miss.
            if (StringHelper.ArrayIndexInArray(data,
			    BINARY_START_IMPLICIT, 0) == 0)
            {
                // The version bytes are checked at offset 6, right after the six header bytes.
                if (StringHelper.ArrayIndexInArray(data,
				    BINARY_START_EXPLICIT, 6) == 6)
                {
                    // The trailer is the last 32 bytes of the buffer, and its first six bytes must
                    // all be zero.
                    if (StringHelper.ArrayIndexInArray(data, BINARY_END, 
					        data.Length - 32) == data.Length - 32)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Loads the given Binary PList buffer and dereferences it recursively.
        /// </summary>
        public static BType Load(byte[] data)
        {
            if (!IsPListBinary(data))
            {
				throw new InvalidPListException("Not a binary PList");
            }
            if (StringHelper.ArrayIndexInArray(data,
			    BINARY_START_EXPLICIT, 6) != 6)
            {
				throw new InvalidPListException(
				    "Unsupported PList version: " + (char)data[7] +
				    (char)data[8]);
            }
            if (StringHelper.ArrayIndexInArray(data, BINARY_END,
			        data.Length - 32) != data.Length - 32)
            {
				throw new InvalidPListException("Invalid PList trailer");
            }

            // Read the trailer.
            byte[] trailer = new byte[32];
            // Trailer layout used below: byte 6 is the width of each offset-table entry and byte 7
            // is the width of each object reference. The 4-byte fields at 12, 20 and 28 are the
            // low halves of the object count, the top object index and the offset-table position.
            Array.Copy(data, data.Length-32, trailer, 0, 32);
            
            int offInfoIntSize = trailer[6];
            int objRefIntSize = trailer[7];

            // Convert all the endianness numbers to little-endian.
            Array.Reverse(trailer, 12, 4);
            // Each field is big-endian; after the reverse, the bytes 00 00 00 0A read as 10 with
            // BitConverter on a little-endian machine.
            uint numObjects = BitConverter.ToUInt32(trailer, 12);
            Array.Reverse(trailer, 20, 4);
            uint topObject = BitConverter.ToUInt32(trailer, 20);
            Array.Reverse(trailer, 28, 4);
            uint offInfoStart = BitConverter.ToUInt32(trailer, 28);

            // Rejects counts that could not fit in the buffer before anything is allocated: with
            // 2-byte offsets, 1000 objects need 2000 bytes, so a 1500-byte buffer fails here.
            if (numObjects > (uint)data.Length ||
                (long)numObjects * offInfoIntSize > data.Length)
            {
				throw new InvalidPListException(
				    "Invalid PList offset table size");
            }
            
            // Read the offset structure.
            int pos = 0;
            byte[] b;
            try
            {
                b = new byte[checked(numObjects * offInfoIntSize)];
            }
            catch (OverflowException)
            {
				throw new InvalidPListException(
                    "Integer Overflow. Try to install expat on your PC");
            }
            try
            {
                // Array.Copy throws ArgumentException when offInfoStart plus the table length runs
                // past the end of the buffer, and that case is reported as an invalid plist.
                Array.Copy(data, offInfoStart, b, 0, b.Length);
            }
            catch (ArgumentException)
            {
				throw new InvalidPListException(
				    "Integer Overflow. Try to install expat on your PC");
            }
            uint[] offsets = new uint[numObjects];
            // Entry i starts at byte i*offInfoIntSize, so with width 2 the bytes 00 08 00 1A give
            // offsets [8, 26]. UnpackBuffer may reverse bytes inside b, which is a copy made just
            // above.
            while (pos < b.Length)
            {
                offsets[pos / offInfoIntSize] = UnpackBuffer(offInfoIntSize,
				    b, pos);
                pos = checked(pos + offInfoIntSize);
            }

            // Read from the top until we have mapped out every structure.
            int mlen = 0, ilen = 0, slen = 0; // estimate of memory usage
            // A fresh set is made for each load, so duplicate-string accounting does not carry
            // over from an earlier load on the same thread. The three counters are passed by ref
            // through the whole recursion, but their totals are not returned.
            distinctStrings = new Dictionary<string, int>();
			return ReadBObjectAt(topObject, offsets, objRefIntSize, data,
			    ref mlen, ref ilen, ref slen);
        }

        /// <summary>Read the object at the given index.</summary>
        protected static BType ReadBObjectAt(uint index, uint[] offsets,
		    int objRefSize, byte[] data, ref int mlen, ref int ilen,
		    ref int slen)
        {
            uint ind;
            try
            {
                // An index beyond the offset table raises IndexOutOfRangeException, which is
                // rethrown as an invalid plist.
                ind = offsets[index];
            }
            catch (IndexOutOfRangeException)
            {
				throw new InvalidPListException("Dereference failed. Try " +
				    "to install expat on your Computer");
            }
            if (objectsInProgress == null)
            {
                objectsInProgress = new HashSet<uint>();
            }
            // Add fails only when this index is already on the current descent path, which means
            // the object contains itself directly or indirectly.
            if (!objectsInProgress.Add(index))
            {
				throw new InvalidPListException(
				    "Cyclic object reference in PList Stream");
            }
            try
            {
                return ReadBObject(ref ind, offsets, objRefSize, data,
                    ref mlen, ref ilen, ref slen);
            }
            finally
            {
                // The index is removed on the way out, even after an exception, so the same object
                // can still be referenced from a sibling; only true cycles are rejected.
                objectsInProgress.Remove(index);
            }
        }

        /// <summary>Read the object at the start of the buffer.</summary>
        protected static BType ReadBObject(ref uint startAt, uint[] offsets,
		    int objRefSize, byte[] data, ref int mlen, ref int ilen,
		    ref int slen)
        {
            byte code;
            try
            {
                // startAt is moved past the marker byte, so it points at the payload or at the
                // extended length.
                code = data[startAt++];
            }
            catch (IndexOutOfRangeException)
            {
				throw new InvalidPListException("Expecting: DataType in " +
				    "BPListTrailerRef . Try to install expat on your " +
				    "Computer");
            }
            // The low nibble of the marker is the size or length. The selector passed to ReadBType
            // is the first character of StringHelper.DecToHex applied to the marker.
            int size = code & 0x0F;

            string sizeCode = StringHelper.DecToHex(code);
            char unpack = sizeCode[0];

            // A size of 0x0F outside type '0' means the real length follows as an integer object.
            // For a string marker ending in 0x0F followed by 0x10 0x14, the length becomes 20.
            if (unpack != '0' && size == 0x0F)
            {
                if (startAt >= data.Length || (data[startAt] & 0xF0) != 0x10)
                {
					throw new InvalidPListException("Expecting: integer " +
					    "size marker in PList Stream");
                }
                // The recursive call reads that integer in place and advances startAt past it, so
                // the payload read below starts right after it.
                BType inner = ReadBObject(ref startAt, offsets, objRefSize,
				    data, ref mlen, ref ilen, ref slen);
                size = Convert.ToInt32(inner.Value);
            }
            return ReadBType(unpack, offsets, size, ref startAt, objRefSize,
			    data, ref mlen, ref ilen, ref slen);
        }

        protected static BType ReadBType(char code, uint[] offsets, int size,
		    ref uint startAt, int objRefSize, byte[] data, ref int mlen,
		    ref int ilen, ref int slen)
        {
            // Each case reads its payload at startAt, moves startAt past it, and adds to the
            // estimates: mlen for values, ilen for integer storage, and slen for distinct string
            // bytes.
            switch (code)
            {
                // Singletons carry no payload, so the low nibble alone selects null, false, true
                // or fill.
                case '0':
                    mlen += 1;
                    if (size == 0)
                    {
                        return new BType("null", 0);
                    }
                    else if (size == 8)
                    {
                        return new BType("false", false);
                    }
                    else if (size == 9)
                    {
                        return new BType("true", true);
                    }
				    else if (size == 15)
				    {
						return new BType("fillbyte", 15);
					}
                    else
                    {
                        throw new InvalidPListException("Unknown Internal " +
                            "DataType: 0x0" + size);
                    }

                case '1':
                case '8':
                    {
                        if (size > 3)
                            throw new InvalidPListException("Integer too long");

                        // The size nibble is the base-2 log of the byte count, so sizes 0, 1, 2
                        // and 3 mean 1, 2, 4 and 8 bytes. For size 1 with bytes 01 2C, the reverse
                        // gives 2C 01 and ToUInt16 yields 300.
                        int e = 1 << size;
						Array.Reverse(data, (int) startAt, e);

                        ulong value;
                        if (size == 0)
                            value = data[startAt];
                        else if (size == 1)
                            value = BitConverter.ToUInt16(data, (int)startAt);
                        else if (size == 2)
                            value = BitConverter.ToUInt32(data, (int)startAt);
                        else if (size == 3)
                            value = BitConverter.ToUInt64(data, (int)startAt);
                        else
                            throw new InvalidPListException(
                                "Unsupported integer size: " + size);

                        // The extra 1 accounts for the marker byte.
                        ilen += e + 1;
						Array.Reverse(data, (int) startAt, e); // restores the shared buffer for later reads
                        startAt += (uint) e;
                        // Both markers share this decoding; only the BType tag differs.
                        if (code == '1')
                            return new BType(BType.BTYPE_INT, value);
                        return new BType(BType.BTYPE_UID, value);
                    }

                case '2':
                    {
                        if (size > 3)
                            throw new ApplicationException("Real too long");

                        // Only 4-byte and 8-byte reals are accepted; sizes 0 and 1 fall through to
                        // the exception below.
                        int e = 1 << size;
						Array.Reverse(data, (int) startAt, e);

                        object value;
                        if (size == 2)
                            value = BitConverter.ToSingle(data, (int)startAt);
                        else if (size == 3)
                            value = BitConverter.ToDouble(data, (int)startAt);
                        else
                            throw new InvalidPListException(
                                "Unsupported real size: " + size);

						Array.Reverse(data, (int) startAt, e); // restores the shared buffer for later reads
                        startAt += (uint) e;
						mlen += 9; // Account for BType overhead too.
                        return new BType(BType.BTYPE_REAL, value);
                    }

                case '3':
                    {
                        if (size > 3)
                            throw new InvalidPListException("Date too long");

                        int e = 1 << size;
						Array.Reverse(data, (int) startAt, e);

                        DateTime value;
                        // The value is a count of seconds relative to EPOCH, so 60.0 gives one
                        // minute after it and a negative value gives a time before it.
                        if (size == 2)
                            value = EPOCH.AddSeconds(BitConverter.ToSingle(
                                data, (int)startAt));
                        else if (size == 3)
                            value = EPOCH.AddSeconds(BitConverter.ToDouble(
                                data, (int)startAt));
                        else
                            throw new InvalidPListException(
                                "Unsupported date size: " + size);

						Array.Reverse(data, (int) startAt, e); // restores the shared buffer for later reads
                        startAt += (uint) e;
						mlen += 9; // Account for BType overhead too.
                        return new BType(BType.BTYPE_DATE, value);
                    }

                case '4':
                    {
                        // A length that runs past the end is clamped to the remaining bytes after
                        // a console message, so truncated data yields a shorter array instead of
                        // an exception.
                        if ((long)startAt + size > data.Length)
                        {
							System.Console.WriteLine(string.Format(
							    "Misshap Read: {0} vs {1}", size,
							    data.Length - (int) startAt));
							size = data.Length - (int) startAt;
                        }
                        mlen += size + 1;

                        byte[] temp = StringHelper.GetBytes(data,
						    startAt, size);

                        startAt += (uint) temp.Length;
                        return new BType(BType.BTYPE_DATA, temp);
                    }

                case '5':
                    {
                        // The same clamping as for data applies here. The bytes are then decoded
                        // as UTF-8, which covers the ASCII content of this string type.
                        if ((long)startAt + size > data.Length)
                        {
							System.Console.WriteLine(string.Format(
							    "Misshap Read: {0} vs {1}", size,
							    data.Length - (int) startAt));
							size = data.Length - (int) startAt;
                        }
                        byte[] bts = StringHelper.GetBytes(data, startAt, size);
                        startAt += (uint) bts.Length;
						
						// Strings are keyed by the dash-separated hex of their bytes. A repeat
						// subtracts from ilen the integer bytes its length would need, while a
						// first sighting adds its bytes plus one to slen.
						if (distinctStrings.ContainsKey(BitConverter.ToString(bts))) {
							ilen -= CountIntSize(size);
						}
						else {
							slen += size + 1;
							distinctStrings[BitConverter.ToString(bts)] = 1;
						}
                        return new BType(BType.BTYPE_STRING,
						    Encoding.UTF8.GetString(bts));
                    }

                case '6':
                    {
                        // Here size counts UTF-16 code units of two bytes each, so a size of 3
                        // reads 6 bytes, and clamping halves the remaining byte count.
                        if ((long)startAt + size * 2 > data.Length)
                        {
							System.Console.WriteLine(string.Format(
							    "Misshap Read: {0} vs {1}", size, (data.Length -
							    (int) startAt)/2));
							size = (data.Length - (int) startAt) / 2;
                        }
                        byte[] bts = StringHelper.GetBytes(data, startAt, 2 * size);
                        startAt += (uint) bts.Length;

						if (distinctStrings.ContainsKey(BitConverter.ToString(bts))) {
							ilen -= CountIntSize(size);
						}
						else {
							slen += 2 * size + 1;
							distinctStrings[BitConverter.ToString(bts)] = 1;
						}
                        // The text is decoded as big-endian UTF-16, which matches the byte order
                        // of the stream.
                        string str = Encoding.GetEncoding("utf-16BE").GetString(
						    bts);

                        return new BType(BType.BTYPE_USTRING, str);
                    }

                case 'a':
                case 'A':
                    {
                        // The array payload is size references of objRefSize bytes each; with
                        // objRefSize 1 and size 3, three bytes give three object indexes.
                        byte[] buffer =
                            StringHelper.GetBytes(data, startAt, size * 
							    objRefSize);
                        startAt += (uint) buffer.Length;
                        uint[] ar = UnpackBuffers(objRefSize, buffer);
						
						BType[] tm = new BType[size];
						for (int e = 0; e < size; e++)
						{
							// Each element is resolved through the offset table, so elements may
							// sit anywhere in the buffer and are each checked for cycles.
							tm[e] = ReadBObjectAt(ar[e], offsets,
							     objRefSize, data, ref mlen, ref ilen,
							     ref slen);
						}
						
						mlen += 1;
						return new BType(BType.BTYPE_ARRAY, tm);
                    }

                case 'd':
                case 'D':
                    {
                        // The dictionary payload holds all key references first and then all value
                        // references, and each block is size*objRefSize bytes long.
                        byte[] buffer = StringHelper.GetBytes(data, startAt,
						    size * objRefSize);

                        byte[] buffer2 = StringHelper.GetBytes(data,
						    (startAt) + ((uint)(size * objRefSize)), size*
						    objRefSize);

                        startAt += (uint)(buffer.Length + buffer2.Length);
						
                        uint[] ar = UnpackBuffers(objRefSize, buffer);
                        uint[] ar2 = UnpackBuffers(objRefSize, buffer2);

                        Dictionary<string, BType> temp = new Dictionary
						    <string, BType>();
						    
						for (int e = 0; e < size; e++)
						{
						    // Keys are cast to string, so a key that decodes to a non-string type
						    // throws InvalidCastException. When a key repeats, the last value is
						    // kept.
						    string key = (string)ReadBObjectAt(ar[e],
							    offsets, objRefSize, data, ref mlen,
							    ref ilen, ref slen).Value;
						    BType val = ReadBObjectAt(ar2[e], offsets,
							    objRefSize, data, ref mlen, ref ilen,
							    ref slen);
						    temp[key] = val;
						}

                        mlen += 1;
                        return new BType(BType.BTYPE_DICT, temp);
                    }

                default:
					throw new InvalidPListException("Unknown Datatype in " +
					    "PList Stream: " + code);
            }
        }
        #region Unpack -> Was mentally hard to understand

        /// <summary>Unpack a reference integer of given length from the
        /// buffer.</summary>
        protected static uint UnpackBuffer(int objRefSize, byte[] buf, int i)
        {
            // Widths 2 and 4 reverse the bytes inside buf itself, so the same bytes cannot be read
            // again in their original order. Width 3 is converted through a hex string instead.
            switch (objRefSize)
            {
                // Width 0 yields 0 without reading the buffer.
                case 0:
                    return 0;
                case 1:
                    return buf[i];
                case 2:
                    Array.Reverse(buf, i, objRefSize);
                    return BitConverter.ToUInt16(buf, i);
                case 3:
                    return Convert.ToUInt32(StringHelper.DecToHex(
					    StringHelper.GetBytes(buf, i, 3)), 16);
                case 4:
                    Array.Reverse(buf, i, objRefSize);
                    return BitConverter.ToUInt32(buf, i);
                default:
					throw new InvalidPListException("Bad Reference Size: " +
					    objRefSize);
            }
        }

        protected static uint[] UnpackBuffers(int objRefSize, byte[] buf)
        {
            // Reads consecutive objRefSize-byte entries, so a 6-byte buffer with width 2 gives
            // three indexes.
            uint[] temp = new uint[buf.Length / objRefSize];
            for (int i = 0; i < buf.Length;)
            {
                temp[i / objRefSize] = UnpackBuffer(objRefSize, buf, i);
                i = i + objRefSize;
            }
            return temp;
        }
        #endregion

        /// <summary>Counts the number of bytes you will need to store a value
        /// of magnitude size.</summary>
        protected static int CountIntSize(int num)
        {
            // Returns the bytes needed to store a length as a separate integer object: 0 for
            // lengths up to 14, which fit in the marker nibble, 2 up to 255, 3 up to 65535, and 5
            // above that. For example, 300 gives 3.
            int ctr = 0; // 0 byte
			if (num > 14) // Small int representation otherwise
			{
				ctr += 2;
				if (num > 255)
				{
					ctr += 1;
				}
				if (num > 65535)
				{
					ctr += 2;
				}
			}
            return ctr;
        }
    }
}
