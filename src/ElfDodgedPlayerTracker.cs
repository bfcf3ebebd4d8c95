/*
 * Counts attacks by the player that an elf dodged and raises onElfDodged after each one; the empty
 * default handler lets it fire with no subscribers.
 */
using UnityEngine;

public class ElfDodgedPlayerTracker {

	public SecureInt shotsDodged = new SecureInt(0);

	public event System.Action<AttackDodgedEvent> onElfDodged = (AttackDodgedEvent a) => {};

	public ElfDodgedPlayerTracker() {
		GameEvents.Subscribe<AttackDodgedEvent>(OnAttackDodged);
	}

	void OnAttackDodged(AttackDodgedEvent evt)  {
		if(evt.attacker == Entity.Type.PLAYER && evt.dodger.type == Entity.Type.ELF) {
			shotsDodged++;
			onElfDodged(evt);
		}

	}
}
