/*
 * Creates the driver's editing controls and answers property queries. NewGUI maps a group string
 * to a control and hands it DriverAPIs and its group. GetPropertySummary builds a short-lived
 * control to read its summary, and the name methods read the String resources.
 */
using System;
using System.Text;
using System.Reflection;
using System.Resources;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.FENROREX_RCMD
{
	/// <summary>
	/// ダイアログ表示に使用したクラス
	/// </summary>
	public class DriverProperty : BradeVel.BaseClasses.EditDriver.DriverProperty
	{
		public DriverProperty() : base()
		{
		}

		public override IDriverControl NewGUI(UInt32 DriverID, string Group)
		{
			IDriverControl gui = null;

			// The three device groups share DeviceControl, which branches on the group string in
			// ControlInitialize.
			if (Group == "guiportsio")
			{
				gui = new PortSIOControl();
			}
			else if (Group == "guimachinesio")
			{
				gui = new MachineSIOControl();
			}
			else if (Group == "guibitdevice")
			{
				gui = new DeviceControl();
			}
			else if (Group == "guiworddevice")
			{
				gui = new DeviceControl();
			}
			else if (Group == "guidsystemdevice")
			{
				gui = new DeviceControl();
			}

			// An unmatched group returns null before the casts below, which need the created
			// control to derive from DriverControl.
			if (gui == null)
				return null;

			((DriverControl)gui).DriverAPIs = base.DriverAPIs(DriverID);
			((DriverControl)gui).Group = Group;

			return gui;
		}

		public override UInt32 InQuiry(UInt32 DriverID, string Key)
		{
			return base.InQuiry(DriverID, Key);
		}

		// サマリーを返す
		public override object GetPropertySummary(UInt32 DriverID, string strKey)
		{
			DriverControl gui = null;

			// Only the node and sio summary keys are handled; any other key returns null. The
			// temporary control is disposed once its summary is read.
			switch (strKey)
			{
				case "[node,summary]":
					gui = NewGUI(DriverID, "guimachinesio") as DriverControl;
					break;

				case "[sio,summary]":
					gui = NewGUI(DriverID, "guiportsio") as DriverControl;
					break;
			}

			if (gui == null)
				return null;

			object objSummary = gui.GetSummary();
			gui.Dispose();
			return objSummary;
		}

		// プロパティ名を返す

		public override object GetPropertyName(UInt32 DriverID)
		{
			// The base name becomes "BradeVel.Drivers.FENROREX_RCMD.String", the same name
			// DeviceControl hard-codes.
			String st = String.Format("{0}{1}", this.GetType().Namespace, ".String");

			ResourceManager rm = new ResourceManager(st, System.Reflection.Assembly.GetExecutingAssembly());

			return rm.GetString("Name");
		}

		// メーカー名を返す

		public override object GetPropertyMakerName(UInt32 DriverID)
		{
			String st = String.Format("{0}{1}", this.GetType().Namespace, ".String");

			ResourceManager rm = new ResourceManager(st, System.Reflection.Assembly.GetExecutingAssembly());

			return rm.GetString("MakerName");
		}
	}
}
