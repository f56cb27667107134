/*
 * Compresses byte arrays into the LZ4 block format, using a hash table of earlier 4-byte
 * sequences. The array overloads pin the buffers, send inputs under 65547 bytes to Compress64K,
 * and send larger inputs to the general pointer overload. Compress64K clears the instance's hash
 * table on entry and stores 16-bit positions relative to the input start. It scans for a repeat of
 * the next four bytes and writes the pending literals and the match as a token sequence. It ends
 * with a literal-only run and returns the output length, or 0 when the output would not fit.
 */
using System;

#pragma warning disable 1591

namespace LZ4Sharp
{
    public partial class LZ4Compressor32 : ILZ4Compressor
    {
        private const int COMPRESSIONLEVEL = 12;
        private const int NOTCOMPRESSIBLE_CONFIRMATION = 6;
        /// <summary>
        /// 4096 entries, which sets the hash table's byte size in the constructor.
        /// </summary>
        private const int HASH_LOG = 12;
        private const int MAXD_LOG = 16;
        /// <summary>
        /// 65535, the largest distance a 2-byte offset can hold.
        /// </summary>
        private const int MAX_DISTANCE = ((1 << MAXD_LOG) - 1);

        private const int MINMATCH = 4;
        /// <summary>
        /// A match search stops once its next probe would lie past the last 12 input bytes, which
        /// always remain for the final literal run.
        /// </summary>
        private const int MFLIMIT = (12);
        /// <summary>
        /// Inputs shorter than 13 bytes get no match search and are written as one literal run.
        /// </summary>
        private const int MINLENGTH = (MFLIMIT + 1);
        /// <summary>
        /// Below this size every position stored by Compress64K is at most isize - 12, which is
        /// 65534, so it fits in a ushort.
        /// </summary>
        private const uint LZ4_64KLIMIT = (0x10000 + (MFLIMIT - 1)); //65547
        /// <summary>
        /// 8192 ushort entries (16384 bytes), giving a hash shift of 32 - 13 = 19.
        /// </summary>
        private const int HASHLOG64K = 13;
        private const int HASHTABLESIZE = (1 << HASH_LOG);
        private const int HASH_MASK = (HASHTABLESIZE - 1);
        /// <summary>
        /// Match extension stops five bytes before the end of the input, so those bytes are always
        /// literals.
        /// </summary>
        private const int LASTLITERALS = 5;
        /// <summary>
        /// The probe step is attempts &gt;&gt; 6, and attempts start at 67. The first 61 probes
        /// move 1 byte, the next 64 move 2 bytes, and so on, so the scan speeds up through data
        /// without matches.
        /// </summary>
        private const int SKIPSTRENGTH = 6;
        /// <summary>
        /// Clear zeroes 16 bytes per iteration, so it divides the byte count by 16.
        /// </summary>
        private const int SIZE_OF_LONG_TIMES_TWO_SHIFT = 4;

        //Assumed architecture
        private const int STEPSIZE = 4;

        /// <summary>
        /// Reused by every Compress64K call on this instance and cleared at the start of each call,
        /// so calls on one instance must not run at the same time.
        /// </summary>
        private byte[] m_HashTable;


        /// <summary>
        /// Creates a new LZ4Compressor with a hashtable requiring size * IntPtr.Size bytes of memory
        /// </summary>
        public LZ4Compressor32()
        {
            // This is 16384 bytes with 4-byte pointers and 32768 with 8-byte pointers; Compress64K
            // uses only the first 16384. Clear works in 16-byte blocks, hence the divisibility
            // check.
            m_HashTable = new byte[HASHTABLESIZE * IntPtr.Size];


            if (m_HashTable.Length % MAXD_LOG != 0)
            {
                throw new Exception("Hash table size must be divisible by 16");
            }
        }


        public byte[] Compress(byte[] source)
        {
            // The buffer is sized for the worst case and then copied down to the actual length. A
            // return of 0 from Compress yields an empty array.
            var dest = new byte[CalculateMaxCompressedLength(source.Length)];
            var destLength = Compress(source, dest);
            var result = new byte[destLength];
            Buffer.BlockCopy(dest, 0, result, 0, destLength);
            return result;
        }

        public int CalculateMaxCompressedLength(int uncompressedLength)
        {
            // For example, 1000 input bytes give 1000 + 3 + 16 = 1019.
            return uncompressedLength + (uncompressedLength / 255) + MAXD_LOG;
        }

        public unsafe int Compress(byte[] source, byte[] dest)
        {
            fixed (byte* s = source)
            {
                fixed (byte* d = dest)
                {
                    // A null or empty source pins to a null pointer. Otherwise the input size
                    // decides between the 16-bit-position path and the general pointer overload.
                    if (source.Length < LZ4_64KLIMIT)
                        return Compress64K(s, d, source.Length, dest.Length);
                    return Compress(s, d, source.Length, dest.Length);
                }
            }
        }

        public unsafe int Compress(byte[] source, int srcOffset, int count, byte[] dest, int dstOffset)
        {
            // Compresses count bytes starting at srcOffset into dest starting at dstOffset. The
            // output limit is the space left after dstOffset, and the result is the number of
            // bytes written there.
            fixed (byte* sfixed = &source[srcOffset])
            {
                fixed (byte* dfixed = &dest[dstOffset])
                {
                    if (source.Length < LZ4_64KLIMIT)
                        return Compress64K(sfixed, dfixed, count, dest.Length - dstOffset);
                    return Compress(sfixed, dfixed, count, dest.Length - dstOffset);
                }
            }
        }


        //###########################
        //# COMPRESSION 32
        //############################    
        private unsafe int Compress64K(byte* source, byte* dest, int isize, int maxOutputSize)
        {
            fixed (byte* h = m_HashTable)
            {
                fixed (byte* d = DeBruijnBytePos)
                {
                    // Zeroes 8192 ushort entries so positions from an earlier call are gone. A
                    // zero entry points at the input start, which is harmless because every
                    // candidate is checked against four actual bytes before use.
                    Clear(h, (1 << HASHLOG64K) * sizeof(ushort));
                    var hTable = (ushort*)h;

                    var ip = source;
                    // anchor marks the first byte not yet written, that is, the start of the
                    // pending literal run.
                    var anchor = ip;

                    var matchBase = ip;

                    var iend = ip + isize;

                    var mflimit = iend - MFLIMIT;
                    // matchlimit bounds match extension; mflimit bounds where a match may start.
                    var matchlimit = iend - LASTLITERALS;

                    byte* token;
                    var op = dest;
                    // All room checks compare against olimit or maxOutputSize, and writing returns
                    // 0 rather than passing the end.
                    var olimit = op + maxOutputSize;

                    int length;

                    // Example: isize 10 skips the search and emits token 0xA0 (10 << 4) followed
                    // by the 10 bytes, 11 bytes in all.
                    if (isize >= MINLENGTH)
                    {
                        // The first byte is never a match start; it stays in the literal run.
                        ip++;

                        // A 32-bit multiply followed by >> 19 keeps the top 13 bits, giving an
                        // index from 0 to 8191.
                        var forwardH = (*(uint*)ip * (uint)2654435761UL) >> (MINMATCH * 8 - HASHLOG64K);

                        while (true)
                        {
                            var findMatchAttempts = (1 << SKIPSTRENGTH) + 3;
                            var forwardIp = ip;
                            byte* matchStart;
                            int offset;
                            int step;
                            var h2 = forwardH;
                            // Each probe reads the candidate position stored under the current
                            // hash, replaces it with the current position, and moves ahead by
                            // step. The hash for the next position is computed in advance. The
                            // loop ends when the four bytes at the candidate equal the four at ip.
                            do
                            {
                                var index = h2;

                                step = findMatchAttempts++ >> SKIPSTRENGTH;
                                ip = forwardIp;
                                forwardIp = ip + step;

                                if (forwardIp > mflimit)
                                {
                                    goto _last_literals;
                                }

                                h2 = (*(uint*)forwardIp * (uint)2654435761UL) >> (MINMATCH * 8 - HASHLOG64K);

                                // Write current position to hash table
                                matchStart = matchBase + hTable[index];
                                hTable[index] = (ushort)(ip - matchBase);
                            } while (*(uint*)matchStart != *(uint*)ip);
                            forwardH = h2;

                            //catch up
                            while (ip > anchor && matchStart > source && ip[-1] == matchStart[-1])
                            {
                                ip--;
                                matchStart--;
                            }

                            {
                                length = (int)(ip - anchor);

                                // The token is reserved now: its high nibble gets the literal
                                // length, and its low nibble gets the match length after the match
                                // is measured.
                                token = op++;
                                // This reserves room for the literals, a 2-byte offset, a token, 5
                                // trailing literals and the extra length bytes; 0 is returned if
                                // they would reach olimit.
                                if ((op + length + (2 + 1 + LASTLITERALS) + (length >> 8)) >= olimit)
                                    return 0;

                                // Encode Literal length
                                if (length >= 15)
                                {
                                    *token = (15 << 4);
                                    var len = (int)(length - 15);
                                    for (; len > 254; len -= 255)
                                        *op++ = 255;
                                    *op++ = (byte)len;
                                }
                                else
                                {
                                    *token = (byte)(length << 4);
                                }


                                // Copy Literals //
                                {
                                    // Copies 8 bytes per pass, so up to 7 bytes may be written
                                    // past end. Those bytes are overwritten by the offset and the
                                    // later output, and the room check leaves space for them. The
                                    // reads stay inside the input because ip is at most mflimit.
                                    var end = op + length;
                                    do
                                    {
                                        *(uint*)op = *(uint*)anchor;
                                        op += 4;
                                        anchor += 4;
                                        *(uint*)op = *(uint*)anchor;
                                        op += 4;
                                        anchor += 4;
                                    } while (op < end);
                                    op = end;
                                } // End copy Literals //
                            }

                            while (true)
                            {
                                //find match length  

                                //write offset	
                                *(ushort*)op = (ushort)(ip - matchStart);
                                op += 2;

                                // move to match end
                                ip += 4;
                                matchStart += 4;

                                anchor = ip;
                                //For each byte that patches
                                var matchEndFound = false;
                                // Compares four bytes at a time while a whole word fits before
                                // matchlimit.
                                while (ip < (matchlimit - (STEPSIZE - 1)))
                                {
                                    var diff = (*(int*)matchStart) ^ (*(int*)ip);
                                    if (diff == 0)
                                    {
                                        ip += STEPSIZE;
                                        matchStart += STEPSIZE;
                                        continue;
                                    }
                                    // On the first differing word, ip advances by the
                                    // DeBruijnBytePos entry indexed by the top 5 bits of the
                                    // isolated lowest set bit of diff times the constant, and the
                                    // match ends there.
                                    ip += d[(uint)((diff & -diff) * 125613361U) >> 27];
                                    matchEndFound = true;
                                    break;
                                }
                                // Near the end, the match is finished with a 2-byte and then a
                                // 1-byte comparison, never reaching matchlimit.
                                if (!matchEndFound)
                                {
                                    if ((ip < matchlimit - 1) && (*(ushort*)matchStart == *(ushort*)ip))
                                    {
                                        ip += 2;
                                        matchStart += 2;
                                    }
                                    if (ip < matchlimit && (*matchStart == *ip))
                                        ip++;
                                }

                                // Example: an extra match length of 600 gives nibble 15, and the
                                // remaining 585 is written as 255, 255 (for 510) and then 75.
                                length = (int)(ip - anchor);
                                if (length >= 15)
                                {
                                    *token |= 15;
                                    var len = (int)(length - 15);
                                    for (; len > 509; len -= 510)
                                    {
                                        *op++ = 255; *op++ = 255;
                                    }
                                    if (len > 254) { len -= 255; *op++ = 255; }
                                    *op++ = (byte)len;
                                }
                                else
                                {
                                    *token |= (byte)length;
                                }

                                // Test end of chunk
                                if (ip > mflimit)
                                {
                                    anchor = ip;
                                    goto _last_literals;
                                }
                                //Fill table
                                hTable[((*(uint*)ip - 2) * (uint)2654435761UL) >> (MINMATCH * 8 - HASHLOG64K)] = (ushort)(ip - 2 - matchBase);

                                // Test next position             
                                var valReadFrom = (*(uint*)ip * (uint)2654435761UL) >> (MINMATCH * 8 - HASHLOG64K);
                                // Checks whether a match starts right at the end of this one, and
                                // records ip in the table as it does.
                                matchStart = matchBase + hTable[valReadFrom];
                                hTable[valReadFrom] = (ushort)(ip - matchBase);

                                if (*(uint*)matchStart == *(uint*)ip)
                                {
                                    // A new token with zero literals; looping back writes the
                                    // offset of this immediate match directly.
                                    token = op++;
                                    *token = 0;
                                    continue;
                                }
                                break;
                            }

                            // With no immediate match, the literals restart at ip and the search
                            // resumes one byte later with a fresh hash.
                            anchor = ip;
                            ip++;
                            forwardH = *(uint*)ip * (uint)2654435761UL >> (MINMATCH * 8 - HASHLOG64K);
                        }
                    }

                _last_literals:
                    //Make sure the remaining data fits in the output buffer
                    var lastRun = (int)(iend - anchor);
                    // The final run needs its bytes, a token and one extra length byte per 255; 0
                    // is returned if they would reach maxOutputSize.
                    if (((op - dest) + lastRun + 1 + ((lastRun) >> 8)) >= maxOutputSize)
                    {
                        return 0;
                    }

                    // Uses the same literal-length coding as in the sequences; lastRun is consumed
                    // here, so the copy below recomputes the count as iend - anchor.
                    if (lastRun >= 15)
                    {
                        *op++ = (15 << 4);
                        lastRun = (int)(lastRun - 15);
                        for (; lastRun > 254; lastRun -= 255)
                        {
                            *op++ = 255;
                        }
                        *op++ = (byte)lastRun;
                    }
                    else
                    {

                        *op++ = (byte)(lastRun << 4);
                    }



                    // Copies the remaining bytes. The result is the total compressed length,
                    // counted from dest.
                    LZ4Util.CopyMemory(op, anchor, (int)(iend - anchor));
                    op += (iend - anchor);

                    //End
                    return (int)(op - dest);

                }
            }
        }

        /// <summary>
        /// Zeroes count bytes in 16-byte blocks, rounding any remainder down. For example, 16384
        /// bytes take 1024 passes.
        /// </summary>
        private static unsafe void Clear(byte* ptr, int count)
        {
            var b = (long*)ptr;
            var k = count >> SIZE_OF_LONG_TIMES_TWO_SHIFT;
            while (k-- != 0)
            {
                *b++ = 0x0000000000000000L;
                *b++ = 0x0000000000000000L;
            }
        }

        /// <summary>
        /// 32 entries, matching the 5-bit index that the multiply and shift produce in the
        /// match-length scan.
        /// </summary>
        static byte[] DeBruijnBytePos = new byte[] { 0, 0, 3, 0, 3, 1, 3, 0, 3, 2, 2, 1, 3, 2, 0, 1, 3, 3, 1, 2, 2, 2, 2, 0, 3, 1, 2, 0, 1, 0, 1, 1 };


    }



}

#pragma warning restore 1591
