using System;
using UnityEngine;

public class StickmanArmorUpdate : MonoBehaviour
{
    public StickmanArcherCharacter armors;

    private void Start()
    {
    }

    /// <summary>
    /// Copies colours and armour pieces from one character to another with matching hierarchy, then
    /// scales maximum health by EnemyHealth, e.g. 100 × 1.5 gives 150.
    /// </summary>
    public static void UpdateStickmanArmor(StickmanArcherCharacter enemy, StickmanArcherCharacter stickmanArcherCharacter, float EnemyHealth)
    {
        StickmanColorChange[] componentsInChildren = enemy.GetComponentsInChildren<StickmanColorChange>(true);
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            StickmanColorChange stickmanColorChange = componentsInChildren[i];
            // Target found by the same relative path.
            stickmanColorChange.ApplyColor(stickmanArcherCharacter.transform.Find(StickmanArmorUpdate.GetGameObjectPath(stickmanColorChange.transform, enemy.transform)));
        }
        ArmorUpdateRegister[] componentsInChildren2 = enemy.GetComponentsInChildren<ArmorUpdateRegister>(true);
        foreach (ArmorUpdateRegister armorUpdateRegister in componentsInChildren2)
        {
            // Each registered piece is cloned under the same-path parent, keeping local transform.
            Transform transform = UnityEngine.Object.Instantiate<Transform>(armorUpdateRegister.transform, stickmanArcherCharacter.transform.Find(StickmanArmorUpdate.GetGameObjectPath(armorUpdateRegister.transform.parent, enemy.transform)), false);
        }
        stickmanArcherCharacter.GetComponentInChildren<HealthController>(true).setMaximumHealth((float)enemy.GetComponentInChildren<HealthController>(true).maximumHealth * EnemyHealth);
    }

    /// <summary>
    /// Builds the path from below root to the parent of the direct child, excluding root; e.g.
    /// Root/Body/Arm/Hand gives "Body/Arm/Hand".
    /// </summary>
    private static string GetGameObjectPath(Transform transform, Transform rootTransform)
    {
        Transform transform2 = transform;
        if (transform2.parent == rootTransform)
        {
            // A direct child of the root maps to the target's child of the same name.
            return transform2.name;
        }
        string text = transform2.name;
        while (transform2.parent != null && transform2.parent != rootTransform)
        {
            transform2 = transform2.parent;
            text = transform2.name + "/" + text;
        }
        return text;
    }
}
