/*
 * Converts game-server messages about buildings and the user check between C# structs and
 * fixed-size byte layouts, and runs the client's login step on the game server. Each encoder fills
 * a zeroed array at fixed offsets. Integers and enums are written through BitConverter in host
 * byte order, and names go into UTF-16 slots. Each decoder copies one field at a time from pdata,
 * at a running offset, into a cleared scratch buffer. Unlike NetCtrlCS, these decoders do not pad
 * their input, so pdata shorter than the layout makes Array.Copy throw. GSRunLoop handles at most
 * the head queue entry per call: a login permission sends the user check once, and its reply sets
 * m_State and the reason fields.
 */
using System;
using System.Text;
using System.Net.Sockets;
 


namespace NetCtrlBase
{
    /// <summary>
    /// Inherits the queue, state and connection members from NetCtrl. The static converters use
    /// none of them, while GS_LB_CHK_USER_S2Byte, GS_LB_CHK_USER_R2Struct and GSRunLoop are
    /// instance members.
    /// </summary>
    public class NetCtrlGS : NetCtrl
    {
        #region BuildingData(Internet->PlayerClient...)

        /// <summary>
        /// Encodes one building as 44 bytes in eleven 4-byte slots: BuildType 0, UniID 4, CellPosX
        /// 8, CellPosY 12, cxCell 16, cyCell 20, BuildState 24, Level 28, BuildDirection 32,
        /// Time2Built 36, Time2Producted 40. BUILD_INFO2Struct reads the same offsets, so a change
        /// in one must be made in both.
        /// </summary>
        public static byte[] BUILD_INFO2Byte( BUILD_INFO structdata)
        {
            byte[] commandParam = new byte[44];
            int offset = 0;
            byte[] buf;
            for (int i = 0; i < commandParam.Length; i++)
            {
                commandParam[i] = 0;
            }

            // Enum fields are cast to int first, so BitConverter writes exactly 4 bytes for them.
            // The same cast is used for BuildState and BuildDirection below.
            buf = System.BitConverter.GetBytes((int)structdata.BuildType);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.UniID);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.CellPosX);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.CellPosY);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.cxCell);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.cyCell);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes((int)structdata.BuildState);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.Level);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes((int)structdata.BuildDirection);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.Time2Built);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.Time2Producted);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            return commandParam;
        }
        /// <summary>
        /// Decodes the first 44 bytes of pdata in the order BUILD_INFO2Byte writes them. Reading
        /// always starts at index 0, so a record inside a larger packet must be copied to its own
        /// array first.
        /// </summary>
        public static BUILD_INFO BUILD_INFO2Struct(byte[] pdata)
        {
            BUILD_INFO structdata = new BUILD_INFO();
            int offset = 0;
            byte[] bytes = new byte[44];

            for(int i = 0 ; i < bytes.Length  ; i++)
            {
               bytes[i] = 0;
            }

            // pdata needs at least 44 bytes. A shorter array makes Array.Copy throw
            // ArgumentException, and null throws ArgumentNullException.
            Array.Copy(pdata, offset, bytes, 0, 4);
            // Casting an int to an enum in C# does no range check, so a number outside
            // BUILD_TYPE's named values is kept as is. BUILD_STATE and BUILD_DIRECTION below
            // behave the same way.
            structdata.BuildType = (BUILD_TYPE)BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            // UniID is read as an unsigned 32-bit value, while the cell positions and sizes that
            // follow are signed.
            structdata.UniID = BitConverter.ToUInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.CellPosX = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.CellPosY = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.cxCell = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.cyCell = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.BuildState = (BUILD_STATE)BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.Level = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.BuildDirection = (BUILD_DIRECTION)BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.Time2Built = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.Time2Producted = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            return structdata;
        }

        /// <summary>
        /// Encodes the request for all of a player's buildings: only PLUniID, in 4 bytes.
        /// </summary>
        public static byte[] GS_LB_QUERY_ALL_BUILDING_INFO_S2Byte(GS_LB_QUERY_ALL_BUILDING_INFO_S structdata)
        {
            byte[] commandParam = new byte[4];
            int offset = 0;
            byte[] buf;
            for (int i = 0; i < commandParam.Length; i++)
            {
                commandParam[i] = 0;
            }

            buf = System.BitConverter.GetBytes(structdata.PLUniID);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            return commandParam;
        }

        /// <summary>
        /// Encodes the 12-byte header: PLUniID at 0, FmBuildingNo at 4 and nBuildings at 8.
        /// GS_LB_QUERY_ALL_BUILDING_INFO_R2Struct reads the same offsets.
        /// </summary>
        public static byte[] GS_LB_QUERY_ALL_BUILDING_INFO_R2Byte(GS_LB_QUERY_ALL_BUILDING_INFO_R structdata)
        {
            byte[] commandParam = new byte[12];
            int offset = 0;
            byte[] buf;
            for (int i = 0; i < commandParam.Length; i++)
            {
                commandParam[i] = 0;
            }

            buf = System.BitConverter.GetBytes(structdata.PLUniID);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;


            buf = System.BitConverter.GetBytes(structdata.FmBuildingNo);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.nBuildings);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            return commandParam;
        } 
        /// <summary>
        /// Decodes the 12-byte header written by GS_LB_QUERY_ALL_BUILDING_INFO_R2Byte; bytes after
        /// offset 12 are not read here. pdata must hold at least 12 bytes.
        /// </summary>
        public static GS_LB_QUERY_ALL_BUILDING_INFO_R GS_LB_QUERY_ALL_BUILDING_INFO_R2Struct(byte[] pdata)
        {
            GS_LB_QUERY_ALL_BUILDING_INFO_R structdata = new GS_LB_QUERY_ALL_BUILDING_INFO_R();
            int offset = 0;
            byte[] bytes = new byte[12];

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            // PLUniID is unsigned; FmBuildingNo and nBuildings below are signed int32.
            structdata.PLUniID = BitConverter.ToUInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.FmBuildingNo = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nBuildings = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            return structdata;
        }
 
        /// <summary>
        /// Encodes the single-building request as 16 bytes: PLUniID 0, UniID 4, CellPosX 8,
        /// CellPosY 12.
        /// </summary>
        public static byte[] GS_LB_QUERY_SINGLE_BUILDING_INFO_S2Byte(GS_LB_QUERY_SINGLE_BUILDING_INFO_S structdata)
        {
            byte[] commandParam = new byte[16];
            int offset = 0;
            byte[] buf;
            for (int i = 0; i < commandParam.Length; i++)
            {
                commandParam[i] = 0;
            }

            buf = System.BitConverter.GetBytes(structdata.PLUniID);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.UniID);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.CellPosX);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.CellPosY);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            return commandParam;
        }
        /// <summary>
        /// Decodes the 40-byte single-building reply: State 0, PLUniID 4, UniID 8, CellPosX 12,
        /// CellPosY 16, BuildState 20, Level 24, BuildDirection 28, Time2Built 32, Time2Producted
        /// 36. It has no BuildType, cxCell or cyCell, so its offsets do not match BUILD_INFO's and
        /// BUILD_INFO2Struct cannot read it.
        /// </summary>
        public static GS_LB_QUERY_SINGLE_BUILDING_INFO_R GS_LB_QUERY_SINGLE_BUILDING_INFO_R2Struct(byte[] pdata)
        {
            GS_LB_QUERY_SINGLE_BUILDING_INFO_R structdata = new GS_LB_QUERY_SINGLE_BUILDING_INFO_R();
            int offset = 0;
            // Each copy moves only 4 bytes, but pdata itself must hold all 40, or Array.Copy
            // throws on the first field it runs past.
            byte[] bytes = new byte[40];

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.State = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.PLUniID = BitConverter.ToUInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.UniID = BitConverter.ToUInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.CellPosX = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.CellPosY = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            // BUILD_STATE and BUILD_DIRECTION are cast from the raw int32 without range checks.
            structdata.BuildState = (BUILD_STATE)BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.Level = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.BuildDirection = (BUILD_DIRECTION)BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.Time2Built = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.Time2Producted = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            return structdata;
        }

        /// <summary>
        /// Encodes the game-server user check in the same 44-byte layout as the character-select
        /// one: LoginKey 0, PLUniID 4, and Account as UTF-16 from 8 to 44. GSRunLoop sends it with
        /// length 44.
        /// </summary>
        public byte[] GS_LB_CHK_USER_S2Byte(GS_LB_CHK_USER_S structdata)
        {
            byte[] commandParam = new byte[44];
            int offset = 0;
            byte[] buf;
            for (int i = 0; i < commandParam.Length; i++)
            {
                commandParam[i] = 0;
            }

            buf = System.BitConverter.GetBytes(structdata.LoginKey);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.PLUniID);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            // Account gets 36 bytes, 18 UTF-16 code units. A longer string runs past the array,
            // and Array.Copy throws; a shorter one leaves zero bytes after it.
            buf = System.Text.Encoding.Unicode.GetBytes(structdata.Account);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 36;


            return commandParam;
        }

        /// <summary>
        /// The user-check reply is read as a single int32 State from the first 4 bytes; input under
        /// 4 bytes throws.
        /// </summary>
        public GS_LB_CHK_USER_R GS_LB_CHK_USER_R2Struct(byte[] pdata)
        {
            GS_LB_CHK_USER_R structdata = new GS_LB_CHK_USER_R();
            int offset = 0;
            byte[] bytes = new byte[4];

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.State = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            return structdata;
        }

        /// <summary>
        /// Encodes a magic-tree record as 48 bytes: Name as UTF-16 in bytes 0 to 32, then UniID at
        /// 32, nProducedFruits at 36, nNeededSupplies at 40 and nNeededTimes at 44.
        /// </summary>
        public static byte[] BUILDING_MAGIC_TREE_INFO2Byte(BUILDING_MAGIC_TREE_INFO structdata)
        {
            byte[] commandParam = new byte[48];
            int offset = 0;
            byte[] buf;
            for (int i = 0; i < commandParam.Length; i++)
            {
                commandParam[i] = 0;
            }

            //assign string
            buf = System.Text.Encoding.Unicode.GetBytes(structdata.Name);
            // A Name of up to 24 UTF-16 code units fits the 48-byte array, but bytes past 32 are
            // then overwritten by the fields written after it, so at most 16 units survive. Over
            // 24 units, Array.Copy throws. A Name under 16 units leaves zeros that end the text
            // for the decoder.
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 32;

            buf = System.BitConverter.GetBytes(structdata.UniID);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.nProducedFruits);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.nNeededSupplies);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.nNeededTimes);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            return commandParam;
        }
        /// <summary>
        /// Decodes the 48-byte record written by BUILDING_MAGIC_TREE_INFO2Byte; pdata must hold all
        /// 48 bytes.
        /// </summary>
        public static BUILDING_MAGIC_TREE_INFO BUILDING_MAGIC_TREE_INFO2Struct(byte[] pdata)
        {
            BUILDING_MAGIC_TREE_INFO structdata = new BUILDING_MAGIC_TREE_INFO();
            int offset = 0;
            byte[] bytes = new byte[48];

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 32);
            // Only 32 bytes are copied into the cleared 48-byte buffer, so the decoded string
            // always meets zeros after the slot, and a full 16-unit name decodes whole. Example:
            // "Oak" followed by zeros gives "Oak".
            structdata.Name = System.Text.Encoding.Unicode.GetString(bytes).Split(new char[] { (char)0x00 }).GetValue(0).ToString();
            offset += 32;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.UniID = BitConverter.ToUInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nProducedFruits = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nNeededSupplies = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nNeededTimes = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            return structdata;
        }

        /// <summary>
        /// Encodes the magic-tree query as two 4-byte fields, Style at 0 and Level at 4. The
        /// producer, training and stock queries use the same 8-byte layout.
        /// </summary>
        public static byte[] GS_LB_QUERY_BUILDING_MAGIC_TREE_S2Byte(GS_LB_QUERY_BUILDING_MAGIC_TREE_S structdata)
        {
            byte[] commandParam = new byte[8];
            int offset = 0;
            byte[] buf;
            for (int i = 0; i < commandParam.Length; i++)
            {
                commandParam[i] = 0;
            }

            buf = System.BitConverter.GetBytes(structdata.Style);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.Level);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            return commandParam;
        }

        /// <summary>
        /// Decodes the 28-byte reply as seven int32 values: State, cxCell, cyCell, nUpGradeCoins,
        /// nUpGradeSupplies, nUpGradeTime and nItems, at offsets 0 to 24. Bytes after offset 28 are
        /// not read here.
        /// </summary>
        public static GS_LB_QUERY_BUILDING_MAGIC_TREE_R GS_LB_QUERY_BUILDING_MAGIC_TREE_R2Struct(byte[] pdata)
        {
            GS_LB_QUERY_BUILDING_MAGIC_TREE_R structdata = new GS_LB_QUERY_BUILDING_MAGIC_TREE_R();
            int offset = 0;
            byte[] bytes = new byte[28];

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.State = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.cxCell = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.cyCell = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nUpGradeCoins = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nUpGradeSupplies = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nUpGradeTime = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            // nItems sits at offset 24, the last 4 bytes of the 28-byte layout.
            structdata.nItems = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            return structdata;
        }

        /// <summary>
        /// Encodes a producer record in the same 48-byte shape as the magic-tree record: Name in 0
        /// to 32, UniID at 32, nProducedSupplies at 36, nNeededCoins at 40 and nNeededTimes at 44.
        /// </summary>
        public static byte[] BUILDING_PRODUCER_INFO2Byte(BUILDING_PRODUCER_INFO structdata)
        {
            byte[] commandParam = new byte[48];
            int offset = 0;
            byte[] buf;
            for (int i = 0; i < commandParam.Length; i++)
            {
                commandParam[i] = 0;
            }

            //assign string
            buf = System.Text.Encoding.Unicode.GetBytes(structdata.Name);
            // Same Name limits as the magic-tree record: up to 24 code units fit the array, but
            // only the first 32 bytes survive the later field writes, and more than 24 make
            // Array.Copy throw.
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 32;

            buf = System.BitConverter.GetBytes(structdata.UniID);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.nProducedSupplies);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.nNeededCoins);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.nNeededTimes);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            return commandParam;
        }
        /// <summary>
        /// Reverses BUILDING_PRODUCER_INFO2Byte; pdata must hold at least 48 bytes.
        /// </summary>
        public static BUILDING_PRODUCER_INFO BUILDING_PRODUCER_INFO2Struct(byte[] pdata)
        {
            BUILDING_PRODUCER_INFO structdata = new BUILDING_PRODUCER_INFO();
            int offset = 0;
            byte[] bytes = new byte[48];

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 32);
            structdata.Name = System.Text.Encoding.Unicode.GetString(bytes).Split(new char[] { (char)0x00 }).GetValue(0).ToString();
            offset += 32;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.UniID = BitConverter.ToUInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nProducedSupplies = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nNeededCoins = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nNeededTimes = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            return structdata;
        }

        /// <summary>
        /// Same 8-byte Style-and-Level layout as the magic-tree query.
        /// </summary>
        public static byte[] GS_LB_QUERY_BUILDING_PRODUCER_S2Byte(GS_LB_QUERY_BUILDING_PRODUCER_S structdata)
        {
            byte[] commandParam = new byte[8];
            int offset = 0;
            byte[] buf;
            for (int i = 0; i < commandParam.Length; i++)
            {
                commandParam[i] = 0;
            }

            buf = System.BitConverter.GetBytes(structdata.Style);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.Level);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;


            return commandParam;
        }

        /// <summary>
        /// Decodes with exactly the magic-tree reply's 28-byte layout: State, cxCell, cyCell,
        /// nUpGradeCoins, nUpGradeSupplies, nUpGradeTime, nItems.
        /// </summary>
        public static GS_LB_QUERY_BUILDING_PRODUCER_R GS_LB_QUERY_BUILDING_PRODUCER_R2Struct(byte[] pdata)
        {
            GS_LB_QUERY_BUILDING_PRODUCER_R structdata = new GS_LB_QUERY_BUILDING_PRODUCER_R();
            int offset = 0;
            byte[] bytes = new byte[28];

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.State = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.cxCell = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.cyCell = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nUpGradeCoins = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nUpGradeSupplies = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nUpGradeTime = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nItems = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            return structdata;
        }



        /// <summary>
        /// Encodes a training record as 52 bytes: Name in 0 to 32, UniID at 32, nProducedSoliders
        /// at 36, nNeededCoins at 40, nNeededSupplies at 44 and nNeededTimes at 48. It is 4 bytes
        /// longer than the producer record because it carries both a coin and a supply cost.
        /// </summary>
        public static byte[] BUILDING_TRAINING_INFO2Byte(BUILDING_TRAINING_INFO structdata)
        {
            byte[] commandParam = new byte[52];
            int offset = 0;
            byte[] buf;
            for (int i = 0; i < commandParam.Length; i++)
            {
                commandParam[i] = 0;
            }

            //assign string
            buf = System.Text.Encoding.Unicode.GetBytes(structdata.Name);
            // A Name of up to 26 UTF-16 code units fits the 52-byte array, though bytes past 32
            // are then overwritten by later fields. Over 26 units, Array.Copy throws.
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 32;

            buf = System.BitConverter.GetBytes(structdata.UniID);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.nProducedSoliders);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.nNeededCoins);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.nNeededSupplies);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.nNeededTimes);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            return commandParam;
        }
        /// <summary>
        /// Reverses BUILDING_TRAINING_INFO2Byte over the first 52 bytes of pdata.
        /// </summary>
        public static BUILDING_TRAINING_INFO BUILDING_TRAINING_INFO2Struct(byte[] pdata)
        {
            BUILDING_TRAINING_INFO structdata = new BUILDING_TRAINING_INFO();
            int offset = 0;
            byte[] bytes = new byte[52];

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 32);
            structdata.Name = System.Text.Encoding.Unicode.GetString(bytes).Split(new char[] { (char)0x00 }).GetValue(0).ToString();
            offset += 32;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.UniID = BitConverter.ToUInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nProducedSoliders = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nNeededCoins = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nNeededSupplies = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nNeededTimes = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            return structdata;
        }

        /// <summary>
        /// Same 8-byte Style-and-Level layout as the other building queries.
        /// </summary>
        public static byte[] GS_LB_QUERY_BUILDING_TRAINING_S2Byte(GS_LB_QUERY_BUILDING_TRAINING_S structdata)
        {
            byte[] commandParam = new byte[8];
            int offset = 0;
            byte[] buf;
            for (int i = 0; i < commandParam.Length; i++)
            {
                commandParam[i] = 0;
            }

            buf = System.BitConverter.GetBytes(structdata.Style);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.Level);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;


            return commandParam;
        }

        /// <summary>
        /// Decodes the 32-byte training reply. It matches the producer reply except that
        /// nMaxSoliders is inserted at 12, which moves nUpGradeCoins to 16, nUpGradeSupplies to 20,
        /// nUpGradeTime to 24 and nItems to 28.
        /// </summary>
        public static GS_LB_QUERY_BUILDING_TRAINING_R GS_LB_QUERY_BUILDING_TRAINING_R2Struct(byte[] pdata)
        {
            GS_LB_QUERY_BUILDING_TRAINING_R structdata = new GS_LB_QUERY_BUILDING_TRAINING_R();
            int offset = 0;
            byte[] bytes = new byte[32];

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.State = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.cxCell = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.cyCell = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nMaxSoliders = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nUpGradeCoins = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nUpGradeSupplies = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nUpGradeTime = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nItems = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            return structdata;
        }

        /// <summary>
        /// Stock query, again Style at 0 and Level at 4.
        /// </summary>
        public static byte[] GS_LB_QUERY_BUILDING_STOCK_S2Byte(GS_LB_QUERY_BUILDING_STOCK_S structdata)
        {
            byte[] commandParam = new byte[8];
            int offset = 0;
            byte[] buf;
            for (int i = 0; i < commandParam.Length; i++)
            {
                commandParam[i] = 0;
            }

            buf = System.BitConverter.GetBytes(structdata.Style);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;

            buf = System.BitConverter.GetBytes(structdata.Level);
            Array.Copy(buf, 0, commandParam, offset, buf.Length);
            offset += 4;


            return commandParam;
        }

        /// <summary>
        /// Decodes the 68-byte stock reply: State 0, cxCell 4, cyCell 8, nMaxStocks 12,
        /// nUpGradeCoins 16, nUpGradeSupplies 20, nUpGradeIrons 24, nUpGradeTime 28, Name as 32
        /// bytes of UTF-16 at 32, and UniID at 64. Here Name follows the numbers, unlike the *_INFO
        /// records, where it comes first.
        /// </summary>
        public static GS_LB_QUERY_BUILDING_STOCK_R GS_LB_QUERY_BUILDING_STOCK_R2Struct(byte[] pdata)
        {
            GS_LB_QUERY_BUILDING_STOCK_R structdata = new GS_LB_QUERY_BUILDING_STOCK_R();
            int offset = 0;
            byte[] bytes = new byte[68];

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.State = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.cxCell = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.cyCell = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nMaxStocks = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nUpGradeCoins = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nUpGradeSupplies = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            // nUpGradeIrons appears only in this reply; the magic-tree, producer and training
            // replies have no iron cost.
            structdata.nUpGradeIrons = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nUpGradeTime = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            // The 68-byte scratch buffer is cleared just before this copy, so the 32 Name bytes
            // are followed by zeros and the split at the first NUL always finds an end.
            Array.Copy(pdata, offset, bytes, 0, 32);
            structdata.Name = System.Text.Encoding.Unicode.GetString(bytes).Split(new char[] { (char)0x00 }).GetValue(0).ToString();
            offset += 32;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            // UniID comes last, at 64, ending the layout exactly at 68 bytes.
            structdata.UniID = BitConverter.ToUInt32(bytes, 0);
            offset += 4;

            return structdata;
        }
        #endregion BuildingData

        #region upgrade building

        /// <summary>
        /// Decodes the 12-byte upgrade reply: State at 0, nCurCoins at 4 and nCurSupplies at 8;
        /// pdata must hold at least 12 bytes.
        /// </summary>
        public static GS_LB_UPGRADE_BUILDING_MAGIC_TREE_R GS_LB_UPGRADE_BUILDING_MAGIC_TREE_R2Struct(byte[] pdata)
        {
            GS_LB_UPGRADE_BUILDING_MAGIC_TREE_R structdata = new GS_LB_UPGRADE_BUILDING_MAGIC_TREE_R();
            int offset = 0;
            byte[] bytes = new byte[12];

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.State = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nCurCoins = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nCurSupplies = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            return structdata;
        }

        #endregion upgrade building

        #region upgrade facility

        /// <summary>
        /// Same 12-byte State, nCurCoins, nCurSupplies layout as the magic-tree upgrade reply.
        /// </summary>
        public static GS_LB_UPGRADE_BUILDING_PRODUCTION_R GS_LB_UPGRADE_BUILDING_PRODUCTION_R2Struct(byte[] pdata)
        {
            GS_LB_UPGRADE_BUILDING_PRODUCTION_R structdata = new GS_LB_UPGRADE_BUILDING_PRODUCTION_R();
            int offset = 0;
            byte[] bytes = new byte[12];

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.State = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nCurCoins = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = 0;
            }

            Array.Copy(pdata, offset, bytes, 0, 4);
            structdata.nCurSupplies = BitConverter.ToInt32(bytes, 0);
            offset += 4;

            return structdata;
        }

        #endregion upgrade facility

        #region Data Process

        /// <summary>
        /// Runs the game-server login step, handling at most one queue entry per call. It returns 0
        /// only when the inherited RunLoop returns 0, and 1 otherwise.
        /// </summary>
        public byte GSRunLoop()
     {
         // On 0 the queue is not examined at all.
         if (RunLoop() == 0)
         {
             return 0;
         }
          
         if(this.ProceBufferQueueList.Count > 0)
         {
            m_Connect.WriteLog("GSRunLoop - Test ProceBufferQueueList.Count : (" + ProceBufferQueueList.Count + ") CommandID: " + ProceBufferQueueList[0].CommendID);

            // A PRO_QUEUE_TYPE_PROCE entry is acted on only when it is the login permission. Any
            // other entry is acted on only when its ID is GS_LB_CHK_USER, and all others stay at
            // the head of the queue.
            if (ProceBufferQueueList[0].CommendType == PRO_QUEUE_TYPE_PROCE)
            {
                if (ProceBufferQueueList[0].CommendID == (int)SystemCommandID.S2C_SCID_LOGIN_PERMISSION)
                {
                     // The check against LOGIN_GS_LOGIN sends the user check once; later
                     // permission entries are removed without a new send.
                     if (m_State != (uint)LOGIN_GS_STATE.LOGIN_GS_LOGIN)
                     {
                         GS_LB_CHK_USER_S GS_LB_CHK_USERData;
                         // LoginSrvKey, PLUniID and m_Account are inherited members; the key is
                         // cast to int for the 4-byte LoginKey slot.
                         GS_LB_CHK_USERData.LoginKey = (int)LoginSrvKey;
                         GS_LB_CHK_USERData.PLUniID = PLUniID;
                         GS_LB_CHK_USERData.Account = m_Account;
                         // 44 must equal the array size that GS_LB_CHK_USER_S2Byte returns.
                         m_Connect.SendData((int)GS_LB_MESSAGE.GS_LB_CHK_USER, GS_LB_CHK_USER_S2Byte(GS_LB_CHK_USERData), 44);
                         m_State = (uint)LOGIN_GS_STATE.LOGIN_GS_LOGIN;
                     }
                    m_Connect.WriteLog("@DIY - GSRunLoop() - S2C_SCID_LOGIN_PERMISSION ");
                     // The permission entry is removed whether or not the request went out.
                     ProceBufferQueueList.RemoveAt(0);
                }
            }
            else if (ProceBufferQueueList[0].CommendID == (int)GS_LB_MESSAGE.GS_LB_CHK_USER)
            {
                // State 1 moves m_State to S_STATE_OTHER_LOGIN (7); any other value, such as 0 or
                // a negative code, sets S_STATE_FAIL (3). NowReasonKind, NowReason and NowReason1
                // record the result either way.
                GS_LB_CHK_USER_R GS_LB_CHK_USERData = GS_LB_CHK_USER_R2Struct(ProceBufferQueueList[0].pData);
                NowReasonKind = (byte)REASON_KIND.REASON_KIND_LOGIN;
                NowReason = GS_LB_CHK_USERData.State;
                NowReason1 = -1;
                
                if (GS_LB_CHK_USERData.State == 1)
                {
                    m_State = NetCtrlDEFINE.S_STATE_OTHER_LOGIN;
                    m_Connect.WriteLog("Login  to GS Succend");
                }
                else
                {
                    m_State = NetCtrlDEFINE.S_STATE_FAIL;
                    m_Connect.WriteLog("Login to GS Fail : " + GS_LB_CHK_USERData.State);
                }
                // The reply is removed after both outcomes, so the next call sees the following
                // entry.
                ProceBufferQueueList.RemoveAt(0);
            }
         }

         return 1;
     }
        #endregion Data Process

    }

}
