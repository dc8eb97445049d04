using UnityEngine;

/// <summary>
/// Win panel: TabDef's restart and home on the buttons restart_bt and home_bt; Game writes the
/// score into its "score" text.
/// </summary>
public class TabWin : TabDef {
	public TabWin(){
		againName = "restart_bt";
		homeName = "home_bt";
	}
}
