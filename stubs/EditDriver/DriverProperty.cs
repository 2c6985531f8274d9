// Stand-in for the host's base classes (BradeVel.BaseClasses.EditDriver), which can't be had here.
using System;
using System.Collections;

namespace BradeVel.BaseClasses.EditDriver
{
	/// <summary>
	/// What the host creates and calls for a driver; the driver overrides it.
	/// </summary>
	public class DriverProperty
	{
		private readonly Hashtable m_APIsTbl = new Hashtable();

		// The settings of one driver: the same object for the same id.
		public DriverAPIs DriverAPIs(UInt32 DriverID)
		{
			DriverAPIs apis = (DriverAPIs)m_APIsTbl[DriverID];
			if (apis == null)
				m_APIsTbl[DriverID] = apis = new DriverAPIs();
			return apis;
		}

		public virtual IDriverControl NewGUI(UInt32 DriverID, string Group)
		{
			return null;
		}

		// The number stored under Key, 0 when there is none.
		public virtual UInt32 InQuiry(UInt32 DriverID, string Key)
		{
			UInt32 uiValue;
			return UInt32.TryParse(Convert.ToString(DriverAPIs(DriverID)[Key]), out uiValue) ? uiValue : 0;
		}

		public virtual object GetPropertySummary(UInt32 DriverID, string strKey)
		{
			return null;
		}

		public virtual object GetPropertyName(UInt32 DriverID)
		{
			return null;
		}

		public virtual object GetPropertyMakerName(UInt32 DriverID)
		{
			return null;
		}
	}
}
