/*
 * Video watch positions: 0 to 4 by order, then 101 and 201.
 */
using UnityEngine;
public enum ThirdVedioWatchPos
{
	HomeEnterVideo=0,
	PanelMain,
	GamePause,
	PanelSelectRole,
	PanelSelectChapter,
	PanelSuccess=101,
	PanelFailed=201
}
