/*
 * Loads the level table from a tabtoy binary stream and indexes its rows by ID. The container
 * Deserialize reads tags until the reader returns -1. It reads each row tag as a nested
 * LevelConfigDefine through the cached row handler, and only after the stream ends does it fill
 * the ID dictionary. GetLevelConfigByID answers from that dictionary, so lookups see nothing until
 * Deserialize has run on the same instance.
 */
using System;
using System.Collections.Generic;

namespace DataBase
{
	public class DataConfig_LevelConfig
	{
		public tabtoy.Logger TableLogger = new tabtoy.Logger();
	    public List<LevelConfigDefine> LevelConfig = new List<LevelConfigDefine>();
		private Dictionary<int ,LevelConfigDefine> _LevelConfigByID = new Dictionary<int, LevelConfigDefine>();
		/// <summary>
		/// Looks the ID up in the index built by Deserialize. On a miss it returns def and logs an
		/// error only when def is null, so passing a non-null default makes the miss silent. For
		/// example, ID 7 absent with no default logs "GetLevelConfigByID failed, ID: 7" and returns
		/// null.
		/// </summary>
		public LevelConfigDefine GetLevelConfigByID( int ID, LevelConfigDefine def = null)
		{
			LevelConfigDefine ret;
			if (_LevelConfigByID.TryGetValue(ID, out ret))
			{
				return ret;
			}
			else
			{
				if (def == null)
				{
					TableLogger.ErrorLine( "GetLevelConfigByID failed, ID: {0}", ID );
				}
				return def;
			}
		}
		static tabtoy.DeserializeHandler<DataConfig_LevelConfig> _DataConfig_LevelConfigDeserializeHandler;
		/// <summary>
		/// Builds the delegate on first access and reuses it afterwards; the delegate type selects
		/// the DataConfig_LevelConfig overload of Deserialize.
		/// </summary>
		static tabtoy.DeserializeHandler<DataConfig_LevelConfig> DataConfig_LevelConfigDeserializeHandler
		{
		    get
		    {
		        if (_DataConfig_LevelConfigDeserializeHandler == null)
                {
					_DataConfig_LevelConfigDeserializeHandler = new tabtoy.DeserializeHandler<DataConfig_LevelConfig>(Deserialize);
                }
		        return _DataConfig_LevelConfigDeserializeHandler;
		    }
		}
		public static void Deserialize(DataConfig_LevelConfig ins, tabtoy.DataReader reader  )
        {
            int key = -1;
            // The loop ends only when ReadTag returns -1. Tags matching no case set nothing.
            while (-1 != (key = reader.ReadTag()))
            {
                switch(key)
                {
				case 655360:
					// Each row tag is one complete row, read as a nested struct and appended in
					// stream order.
					ins.LevelConfig.Add(reader.ReadStruct<LevelConfigDefine>(LevelConfigDefineDeserializeHandler));
					break;

                }
            }
			// The index is filled after every row is read. Dictionary.Add throws on a repeated
			// key, so two rows with the same ID, including two rows that never set ID and so both
			// keep 0, make loading fail.
			for( int i = 0; i < ins.LevelConfig.Count; i++)
			{
				LevelConfigDefine tabValue = ins.LevelConfig[i];
				ins._LevelConfigByID.Add(tabValue.ID, tabValue );
			}
        }
		static tabtoy.DeserializeHandler<LevelConfigDefine> _LevelConfigDefineDeserializeHandler;
		static tabtoy.DeserializeHandler<LevelConfigDefine> LevelConfigDefineDeserializeHandler
		{
		    get
		    {
		        if (_LevelConfigDefineDeserializeHandler == null)
                {
					// The delegate's parameter type selects the LevelConfigDefine overload of
					// Deserialize rather than the container one.
					_LevelConfigDefineDeserializeHandler = new tabtoy.DeserializeHandler<LevelConfigDefine>(Deserialize);
                }
		        return _LevelConfigDefineDeserializeHandler;
		    }
		}
		/// <summary>
		/// Fills one row field by field. Each tag fixes both the field and the reader call, so the
		/// read type has to match what was written. Fields whose tag never appears keep their
		/// initial values: 0, "" or false.
		/// </summary>
		public static void Deserialize(LevelConfigDefine ins, tabtoy.DataReader reader  )
        {
            int key = -1;
            while (-1 != (key = reader.ReadTag()))
            {
                switch(key)
                {
				case 65536:
					ins.ID =  reader.ReadInt32();
					break;
				case 393217:
					ins.MapID =  reader.ReadString();
					break;
				case 65538:
					ins.EnemyLifeValue =  reader.ReadInt32();
					break;
				case 458755:
					ins.isBossLevel =  reader.ReadBool();
					break;
				case 65540:
					ins.MaxIndex =  reader.ReadInt32();
					break;
				case 65541:
					ins.EnemiesCount =  reader.ReadInt32();
					break;
				// Unrecognized tags change no field.
				default:
					break;
                }
            }
        }
    }

	[Serializable]
	public class LevelConfigDefine
	{
		public int ID;
		public string MapID = "";
		public int EnemyLifeValue;
		public bool isBossLevel;
		public int MaxIndex;
		public int EnemiesCount;

	}
}
