/*
 * Copies the look of one character onto another. For every StickmanColorChange under enemy, the
 * transform at the same relative path in the target is recolored. Every ArmorUpdateRegister object
 * is cloned under the target's matching parent. Finally, the target's maximum health becomes
 * enemy's maximum times EnemyHealth. Paths are built relative to enemy's root, so both hierarchies
 * must share object names.
 */
using System;
using UnityEngine;

public class StickmanArmorUpdate : MonoBehaviour
{
    public StickmanArcherCharacter armors;

    private void Start()
    {
    }

    public static void UpdateStickmanArmor(StickmanArcherCharacter enemy, StickmanArcherCharacter stickmanArcherCharacter, float EnemyHealth)
    {
        foreach (StickmanColorChange stickmanColorChange in enemy.GetComponentsInChildren<StickmanColorChange>(true))
        {
            // Target found by the same relative path.
            stickmanColorChange.ApplyColor(stickmanArcherCharacter.transform.Find(GetGameObjectPath(stickmanColorChange.transform, enemy.transform)));
        }
        foreach (ArmorUpdateRegister armorUpdateRegister in enemy.GetComponentsInChildren<ArmorUpdateRegister>(true))
        {
            // worldPositionStays false keeps the clone's local position, rotation and scale
            // relative to its new parent.
            Instantiate(armorUpdateRegister.transform, stickmanArcherCharacter.transform.Find(GetGameObjectPath(armorUpdateRegister.transform.parent, enemy.transform)), false);
        }
        // For example, an enemy maximum of 100 with EnemyHealth 1.5 gives the target 150.
        stickmanArcherCharacter.GetComponentInChildren<HealthController>(true).setMaximumHealth(enemy.GetComponentInChildren<HealthController>(true).maximumHealth * EnemyHealth);
    }

    private static string GetGameObjectPath(Transform transform, Transform rootTransform)
    {
        if (transform.parent == rootTransform)
        {
            // A direct child of the root maps to the target's child of the same name.
            return transform.name;
        }
        string path = transform.name;
        // Names are prepended while walking up until the root; Hand under Arm under Body under the
        // root yields Body/Arm/Hand.
        while (transform.parent != null && transform.parent != rootTransform)
        {
            transform = transform.parent;
            path = transform.name + "/" + path;
        }
        return path;
    }
}
