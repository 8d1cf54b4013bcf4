/*
 * Item selection contexts: InPackage is 0, InHero is 1 and InEquipUpPackage is 2.
 */
using UnityEngine;

public enum SelectItemType {
	InPackage, InHero, InEquipUpPackage
}
