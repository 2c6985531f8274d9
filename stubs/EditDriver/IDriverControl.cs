// Stand-in for the host's base classes (BradeVel.BaseClasses.EditDriver), which can't be had here.
using System;

namespace BradeVel.BaseClasses.EditDriver
{
	/// <summary>
	/// NewGUI がホストに渡す設定画面
	/// </summary>
	public interface IDriverControl
	{
		UInt32 UpdateData(bool bSave);
	}
}
