/*
 * Loads the skin table from a tabtoy binary stream and indexes rows by SkinId. The container
 * Deserialize loops over tags until ReadTag returns -1. It reads each row tag as a nested
 * SkinConfigDefine through a lazily created handler, then fills the SkinId dictionary once the
 * stream ends. GetSkinConfigBySkinId reads that dictionary, so it finds nothing before Deserialize
 * has run on the instance.
 */
using System;
using System.Collections.Generic;

namespace DataBase
{
	public class DataConfig_SkinConfig
	{
		public tabtoy.Logger TableLogger = new tabtoy.Logger();
	    public List<SkinConfigDefine> SkinConfig = new List<SkinConfigDefine>();
		private Dictionary<int ,SkinConfigDefine> _SkinConfigBySkinId = new Dictionary<int, SkinConfigDefine>();
		/// <summary>
		/// A hit returns the indexed row. A miss returns def and writes an error line only when def
		/// is null. For example, SkinId 3 absent with def null logs "GetSkinConfigBySkinId failed,
		/// SkinId: 3" and returns null.
		/// </summary>
		public SkinConfigDefine GetSkinConfigBySkinId( int SkinId, SkinConfigDefine def = null)
		{
			SkinConfigDefine ret;
			if (_SkinConfigBySkinId.TryGetValue(SkinId, out ret))
			{
				return ret;
			}
			else
			{
				if (def == null)
				{
					TableLogger.ErrorLine( "GetSkinConfigBySkinId failed, SkinId: {0}", SkinId );
				}
				return def;
			}
		}
		static tabtoy.DeserializeHandler<DataConfig_SkinConfig> _DataConfig_SkinConfigDeserializeHandler;
		/// <summary>
		/// Creates the delegate once and reuses it; the delegate's parameter type selects the
		/// DataConfig_SkinConfig overload of Deserialize.
		/// </summary>
		static tabtoy.DeserializeHandler<DataConfig_SkinConfig> DataConfig_SkinConfigDeserializeHandler
		{
		    get
		    {
		        if (_DataConfig_SkinConfigDeserializeHandler == null)
                {
					_DataConfig_SkinConfigDeserializeHandler = new tabtoy.DeserializeHandler<DataConfig_SkinConfig>(Deserialize);
                }
		        return _DataConfig_SkinConfigDeserializeHandler;
		    }
		}
		public static void Deserialize(DataConfig_SkinConfig ins, tabtoy.DataReader reader  )
        {
            int key = -1;
            // ReadTag returning -1 is the only exit. A tag with no matching case is ignored.
            while (-1 != (key = reader.ReadTag()))
            {
                switch(key)
                {
				case 655360:
					// One row tag yields one row, kept in stream order.
					ins.SkinConfig.Add(reader.ReadStruct<SkinConfigDefine>(SkinConfigDefineDeserializeHandler));
					break;

                }
            }
			// The index is built only after all rows are read. Dictionary.Add throws on a repeated
			// SkinId, and a row without a SkinId tag counts as 0, so two such rows also collide.
			for( int i = 0; i < ins.SkinConfig.Count; i++)
			{
				SkinConfigDefine tabValue = ins.SkinConfig[i];
				ins._SkinConfigBySkinId.Add(tabValue.SkinId, tabValue );
			}
        }
		static tabtoy.DeserializeHandler<SkinConfigDefine> _SkinConfigDefineDeserializeHandler;
		static tabtoy.DeserializeHandler<SkinConfigDefine> SkinConfigDefineDeserializeHandler
		{
		    get
		    {
		        if (_SkinConfigDefineDeserializeHandler == null)
                {
					// Resolves to the SkinConfigDefine overload of Deserialize through the
					// delegate's parameter type.
					_SkinConfigDefineDeserializeHandler = new tabtoy.DeserializeHandler<SkinConfigDefine>(Deserialize);
                }
		        return _SkinConfigDefineDeserializeHandler;
		    }
		}
		/// <summary>
		/// Each tag selects one field and one reader method, so the read type must match the
		/// writer. Any field whose tag is absent keeps its initial value, 0 or "".
		/// </summary>
		public static void Deserialize(SkinConfigDefine ins, tabtoy.DataReader reader  )
        {
            int key = -1;
            while (-1 != (key = reader.ReadTag()))
            {
                switch(key)
                {
				case 65536:
					ins.SkinId =  reader.ReadInt32();
					break;
				case 393217:
					ins.SkinPrefbPath =  reader.ReadString();
					break;
				case 393218:
					ins.SkinName =  reader.ReadString();
					break;
				case 393219:
					ins.Introduction =  reader.ReadString();
					break;
				case 65540:
					ins.Condition =  reader.ReadInt32();
					break;
				case 393221:
					ins.SkinPicPath =  reader.ReadString();
					break;
				case 65542:
					ins.Prices =  reader.ReadInt32();
					break;
				// Other tags leave the row unchanged.
				default:
					break;
                }
            }
        }
    }

	[Serializable]
	public class SkinConfigDefine
	{
		public int SkinId;
		public string SkinPrefbPath = "";
		public string SkinName = "";
		public string Introduction = "";
		public int Condition;
		public string SkinPicPath = "";
		public int Prices;

	}
}
