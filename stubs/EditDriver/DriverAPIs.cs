// Stand-in for the host's base classes (BradeVel.BaseClasses.EditDriver), which can't be had here.
using System;
using System.Collections;

namespace BradeVel.BaseClasses.EditDriver
{
	/// <summary>
	/// One driver's settings, held in memory by key; a key not yet stored gives the host's default.
	/// </summary>
	public class DriverAPIs
	{
		private static readonly Hashtable m_DefaultTbl = new Hashtable()
		{
			{ "[node],AxisNo", "0" },
			{ "[sio],BaudRate", "9600" },
			{ "[sio],DataLength", "8" },
			{ "[sio],Flow", "None" },
			{ "[sio],Station", "0" },
		};

		private readonly Hashtable m_ValueTbl = new Hashtable();

		public object this[string strKey]
		{
			get { return m_ValueTbl.ContainsKey(strKey) ? m_ValueTbl[strKey] : m_DefaultTbl[strKey]; }
			set { m_ValueTbl[strKey] = value; }
		}

		public object GetDefault(string strKey)
		{
			return m_DefaultTbl[strKey];
		}
	}
}
