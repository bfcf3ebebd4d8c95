/*
 * HUD toggle that reads as on while global audio volume is above zero; switching it sets
 * AudioListener.volume to 1 or 0.
 */
using UnityEngine;

public class MenuBarAudio : AVButton {
		
		public override Rect Rectangle {
				get {
						return GUISystem.Master.Get(GUISystem.hud.menubar_audio);
				}
		}
		
		public override bool IsOn {
				get {
						return AudioListener.volume > 0f;
				}
				set {
						if(value != IsOn) {
								AudioListener.volume = value ? 1.0f : 0.0f;
						}
				}
		}
}
