/*
 * Holds the driver-call wrappers and the OS adapter list that the derived adapter-info classes
 * query. Also defines the negative status codes they return, plus helpers that turn driver
 * bitmasks into bit positions, counts and memory-type names. The constructors decide which
 * wrappers are set, and the instance methods read them, so an object built with the parameterless
 * constructor fails at its first driver call. Each helper catches any exception and throws a plain
 * Exception carrying only the message, so callers cannot catch by the original exception type.
 */
using System;
using System.Runtime.InteropServices;

namespace PRIRETIA.ACE.DEM.Graphics
{
    public class DemBase
    {
        internal static readonly int MinResX = 200;             // no one can be lower than 200 by 200 in resolution
        internal static readonly int MinResY = 200;
        internal static readonly int MinRefreshrate = 10;
        /// <summary>
        /// Indexed by the bit position that GetMemoryTypeString finds in a memory-type mask;
        /// positions 2, 3, 6 and 7 map to a single space rather than a name.
        /// </summary>
        internal static readonly string[] MemoryTypeConstString = { "DRAM", "EDO", " ", " ", "SDRAM",
                "SGRAM", " ", " " ,"DDR SGRAM / SDRAM"};
        /// <summary>
        /// Must equal the length of MemoryTypeConstString, because GetMemoryTypeString uses it as
        /// the exclusive upper bound of the index into that array.
        /// </summary>
        internal static readonly int MAX_NUM_MEMORY_TYPE = 9;

        /// <summary>
        /// Status codes are negative and distinct so they never collide with 0, which the driver
        /// wrappers return on success as the callers here check it.
        /// </summary>
        internal const int DRIVER_INDEX_ERROR = -1;
        internal const int DISPLAY_DEVICE_NAME_ERROR = -2;
        internal const int ASPECT_NAME_ERROR = -3;
        internal const int TREE_NODE_ERROR = -4;
        internal const int HDC_NULL_ERROR = -5;
        internal const int CONTROLLER_INDEX_ERROR = -6;
        internal const int DISPLAY_INDEX_ERROR = -7;
        internal const int DRIVER_PATH_OPTION_ERROR = -8;
        internal const int POWERPLAY_MODE_ERROR = -9;
        internal const int NO_LCD_SUPPORT_ERROR = -10;

        // since not all Windows API results are same as those in header file,
        // our own define
        internal const int WIN_API_CALL_FAIL = -11;
        internal const int GET_UDID_FAIL = -12;
        internal const int GET_POSSIBLE_SALEV_FAIL = -13;
        internal const int GET_BDF_FAIL = -14;
        internal const int DEM_INPUT_ERROR = -15;
        internal const int DRIVER_NOT_SUPPORT = -16;
        /// <summary>
        /// Catch-all failure value that derived classes use as a starting or fallback result.
        /// </summary>
        internal const int DEM_GENERAL_FAIL = -100;


        /// <summary>
        /// Values stored into the adapter info's BusType by the chipset query in the derived class;
        /// PCI is the fallback when no other bus flag matches.
        /// </summary>
        protected const uint BUSTYPE_AGP = 0;
        protected const uint BUSTYPE_PCI = 1;
        protected const uint BUSTYPE_PCI_E = 2;
        protected const uint BUSTYPE_PCI_E2 = 3;

        /// <summary>
        /// Set only by the constructors; DemVA and DemPM are assigned only by their matching
        /// constructors and stay null otherwise.
        /// </summary>
        protected DemDriverDI DemDI;
        protected DemDriverCI DemCI;
        protected DemDriverVA DemVA;
        protected DemDriverPM DemPM;
        protected OSAdapterInfo AdapterInformation;

        public DemBase() { }

        public DemBase(DemDriverDI demDITemp, DemDriverCI demCITemp,
                        OSAdapterInfo adapterInformationTemp)
        {
            DemDI = demDITemp;
            DemCI = demCITemp;
            AdapterInformation = adapterInformationTemp;
        }

        public DemBase(DemDriverDI demDITemp, DemDriverCI demCITemp,
                       DemDriverVA demVATemp, OSAdapterInfo adapterInformationTemp)
        {
            DemDI = demDITemp;
            DemCI = demCITemp;
            DemVA = demVATemp;
            AdapterInformation = adapterInformationTemp;
        }

        public DemBase(DemDriverDI DemDITemp, DemDriverCI DemCITemp,
                       DemDriverPM DemPMTemp, OSAdapterInfo AdapterInformationTemp)
        {
            DemDI = DemDITemp;
            DemCI = DemCITemp;
            DemPM = DemPMTemp;
            AdapterInformation = AdapterInformationTemp;
        }

        /// <summary>
        /// Asks the driver which CRTCs the adapter's display owns, naming the display by its device
        /// name from the OS adapter list, and maps the mask to a controller index. Bit 0 wins, so a
        /// mask of 3 gives 0 and a mask of 2 gives 1. A mask with neither bit, such as 0 or 4, also
        /// falls back to 0.
        /// </summary>
        protected int GetControllerIndex(int demAdapterIndex)
        {
            int res = 0;
            try
            {
                Gdi32APIDI.CRTCOWNED crtcOwned = new Gdi32APIDI.CRTCOWNED();
                DemDI.DIGetDisplayCrtcOwner(demAdapterIndex,
                                            AdapterInformation.GetDeviceName(demAdapterIndex),
                                            ref crtcOwned);
                if ((crtcOwned.ulOwnedCRTCs & 1u) == 1u)
                {
                    res = 0;
                }
                else if ((crtcOwned.ulOwnedCRTCs & 2u) == 2u)
                {
                    res = 1;
                }
                else
                {
                    res = 0;
                }
            }
            catch (Exception excep)
            {
                throw new Exception(excep.Message);
            }
            return res;
        }

        /// <summary>
        /// input is an interger, and there are two '1' in this interger
        /// this function will output the bit position of the '1's
        /// in ascending order.
        /// </summary>
        /// <param name="x">integer</param>
        /// <param name="y">returned bit positions</param>
        /// <returns>number of '1's found</returns>
        protected int GetTrueBitPositionFromInt(int x, ref int[] y)
        {
            int res = 0;
            int noOfBit = 0;
            try
            {
                // Scans all 32 bit positions from the lowest up and writes each set position into
                // the next free slot of y, so y must already have room for every set bit or the
                // write throws. Example: x = 10 (binary 1010) stores y[0] = 1, y[1] = 3 and
                // returns 2.
                noOfBit = Marshal.SizeOf(x) * 8;
                for (int i = 0; i < noOfBit; i++)
                {
                    if ((x & ((int)Math.Pow(2.0, i))) > 0)
                    {
                        y[res] = i;
                        res = res + 1;
                    }
                }
            }
            catch (Exception excep)
            {
                throw new Exception(excep.Message);
            }
            return res;
        }

        /// <summary>
        /// Get the number of '1' in x
        /// </summary>
        /// <param name="x">integer</param>
        protected int GetNoOfTrueBitFromInt(int x)
        {
            int res = 0;
            int noOfBit = 0;
            try
            {
                // Same scan as above but only counts; x = 11 (binary 1011) gives 3.
                noOfBit = Marshal.SizeOf(x) * 8;
                for (int i = 0; i < noOfBit; i++)
                {
                    if ((x & ((int)Math.Pow(2.0, i))) > 0)
                    {
                        res = res + 1;
                    }
                }
            }
            catch (Exception excep)
            {
                throw new Exception(excep.Message);
            }
            return res;
        }

        /// <summary>
        /// Get the position of the '1'(first one from the right) in x
        /// e.g. if x=11 ('1011'), return 0, when x does not contain '1',return 0
        /// </summary>
        /// <param name="x">integer</param>
        protected int GetTheFirstTrueBitPositionFromInt(int x)
        {
            int res = 0;
            int noOfBit = 0;
            try
            {
                // Stops at the lowest set bit; x = 12 (binary 1100) returns 2.
                noOfBit = Marshal.SizeOf(x) * 8;
                for (int i = 0; i < noOfBit; i++)
                {
                    if ((x & ((int)Math.Pow(2.0, i))) > 0)
                    {
                        res = i;
                        break;
                    }
                }
            }
            catch (Exception excep)
            {
                throw new Exception(excep.Message);
            }
            return res;
        }

        /// <summary>
        /// Get the position of the '1'(second one from the right) in x
        /// e.g. if x=11 ('1011'), return 1, only when x does not contain two '1',return -1
        /// </summary>
        /// <param name="x">integer</param>
        protected int GetTheSecondTrueBitPositionFromInt(int x)
        {
            // Stays -1 when fewer than two bits are set, e.g. x = 4; for x = 12 (binary 1100) the
            // second set bit is position 3.
            int res = -1;
            int noOfBit = 0;
            int noOfTrueBit = 0;
            try
            {
                noOfBit = Marshal.SizeOf(x) * 8;
                for (int i = 0; i < noOfBit; i++)
                {
                    if ((x & ((int)Math.Pow(2.0, i))) > 0)
                    {
                        noOfTrueBit = noOfTrueBit + 1;
                        if (2 == noOfTrueBit)
                        {
                            res = i;
                            break;
                        }
                    }
                }
            }
            catch (Exception excep)
            {
                throw new Exception(excep.Message);
            }
            return res;
        } /* GetTheSecondTrueBitPositionFromInt() */

        /// <summary>
        /// Only the lowest set bit of memoryType picks the name, so higher bits are ignored: 16
        /// (bit 4) gives "SDRAM", and 48 also gives "SDRAM". A mask of 0 yields position 0 and so
        /// "DRAM". Positions 9 and above return null, which callers must handle.
        /// </summary>
        protected string GetMemoryTypeString(int memoryType)
        {
            string res = new string(' ', 256);
            try
            {
                int memoryPositionIndex = 0;
                memoryPositionIndex = GetTheFirstTrueBitPositionFromInt(memoryType);
                if (memoryPositionIndex >= 0 && memoryPositionIndex < MAX_NUM_MEMORY_TYPE)
                {
                    res = MemoryTypeConstString[memoryPositionIndex];
                }
                else
                {
                    res = null;
                }
            }
            catch (Exception excep)
            {
                throw new Exception(excep.Message);
            }
            return res;
        } /* GetMemoryTypeString() */
        /// <summary>
        /// Reads the adapter's HardwareInformation.MemorySize registry DWORD through the driver
        /// wrapper, using BDF to pick the physical adapter when useBDF is true. The output is
        /// written only when the read returns 0, so on failure the caller's previous value stays in
        /// place. The read status is returned as is.
        /// </summary>
        internal int GetTotalVideoMemorySize(int demAdapterIndex, BDFDataStruct BDF, bool useBDF,
                                            ref uint videoTotalMemorySize)
        {

            int res = 0;
            try
            {
                int memorySize = 0;
                res = DemCI.CIGetRegistryDWordValue(demAdapterIndex,
                                                    AdapterInformation.GetDeviceName(demAdapterIndex), //this is the adapter which physically connect to monitors
                                                    BDF, useBDF,
                                                    1,
                                                    @"",
                                                    @"HardwareInformation.MemorySize",
                                                    ref memorySize);
                if (res == 0)
                {
                    videoTotalMemorySize = (uint)memorySize;
                }
            }
            catch (Exception excep)
            {
                throw new Exception(excep.Message);
            }
            return res;
        }

        //###########################
        //
        //	return true
        //		if the two elements are the same in the array
        //
        //	return false
        //		if no two elements are the same in the array
        //
        //  NOT sensitive to -1
        //
        // ############################
        protected bool IsTheSameElementInArray(int[] arrayElement)
        {
            bool res = false;
            try
            {
                // Compares every ordered pair with i != j and skips any pair where either value is
                // negative. So {2, 5, 2} gives true, {3, -1, -1} gives false, and an empty or
                // one-element array gives false.
                int arrayLength = arrayElement.GetLength(0);

                for (int i = 0; i < arrayLength; i++)
                {
                    for (int j = 0; j < arrayLength; j++)
                    {
                        if (i != j)
                        {
                            if ((arrayElement[i] >= 0) &&
                                (arrayElement[j] >= 0))
                            {
                                if (arrayElement[i] == arrayElement[j])
                                {
                                    res = true;
                                    break;
                                }
                            }
                        }
                    }
                    // Leaves the outer loop as soon as the inner loop has found a match.
                    if (res == true)
                    {
                        break;
                    }
                }
            }
            catch (Exception excep)
            {
                throw new Exception(excep.Message);
            }

            return res;
        }

        // ######################
        //
        //	return the sum of 2 to the power of each element
        //	negative elements
        //		add 0
        //
        // ######################
        protected int GetSumOfPowerTwo(int[] arrayElement)
        {
            int res = 0;

            try
            {
                // Builds a bitmask from bit positions, the reverse of GetTrueBitPositionFromInt:
                // {0, 2, -1} gives 1 + 4 = 5. A repeated position is added twice, so {1, 1} gives
                // 4, not 2; IsTheSameElementInArray can detect such input.
                int arrayLength = arrayElement.GetLength(0);
                for (int i = 0; i < arrayLength; i++)
                {
                    if (arrayElement[i] >= 0)
                    {
                        res += (int)Math.Pow(2.0, arrayElement[i]);
                    }
                }
            }
            catch (Exception excep)
            {
                throw new Exception(excep.Message);
            }
            return res;
        }

        /// <summary>
        /// Splits a 32-bit value into its upper and lower 16 bits: 0x12345678 gives high16 = 0x1234
        /// and low16 = 0x5678.
        /// </summary>
        protected void ConvertInt32ToTwoInt16(uint i32, ref ushort high16, ref ushort low16)
        {
            high16 = (ushort)((i32 & 0xFFFF0000) >> 16);
            low16 = (ushort)(i32 & 0x0000FFFF);
        }
    } /* DemBase{} */
} /* PRIRETIA.ACE.DEM.Graphics namespace */
