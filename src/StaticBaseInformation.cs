/*
 * Holds the scene's lists of monster, tower and spell information and exposes them through the
 * cached static i. Awake sets i to the instance being woken and synchronizes every entry, and
 * UpdateAllComponents resets each entry's components before synchronizing again.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class StaticBaseInformation : MonoBehaviour
{
    #region S
    public static StaticBaseInformation thisComponent;
    /// <summary>
    /// Searches the scene only while nothing is cached, and returns null if the scene has none.
    /// </summary>
    public static StaticBaseInformation i
    {
        get
        {
            if (thisComponent == null)
            {
                thisComponent = GameObject.FindObjectOfType(typeof(StaticBaseInformation)) as StaticBaseInformation;
            }
            return thisComponent;
        }
        set { thisComponent = value; }
    }
    #endregion
    #region поля с настройками для игры
    [SerializeField]
    public List<MonsterInformation> monsters = new List<MonsterInformation>();
    [SerializeField]
    public List<TowerInformation> towers = new List<TowerInformation>();
    [SerializeField]
    public List<SpellInformation> spells = new List<SpellInformation>();
    #endregion
    #region элементарные функции
    void Awake()
    {
        i = this;
        SynchronizationToPrefabs();
    }

    [ContextMenu("SynchronizationToPrefabs")]
    void SynchronizationToPrefabs()
    {
        foreach (MonsterInformation item in monsters)
        {
            item.Synchronization();
        }

        foreach (TowerInformation item in towers)
        {
            item.synchronizationSettings();
        }

        foreach (SpellInformation item in spells)
        {
            item.synchronizationSettings();
        }
    }

    public void UpdateAllComponents()
    {
        foreach (MonsterInformation item in monsters)
        {
            item.ResetComponents();
        }

        foreach (TowerInformation item in towers)
        {
            item.ResetComponents();
        }

        foreach (SpellInformation item in spells)
        {
            item.ResetComponents();
        }

        SynchronizationToPrefabs();
    }

    /// <summary>
    /// Maps the base coefficient c to minCoeff + c * (1 - minCoeff): with the default 0.1, c = 0
    /// gives 0.1, c = 0.5 gives 0.55 and c = 1 gives 1.
    /// </summary>
    public static float CalculateCoefficient(float targetValue, float minValue, float maxValue, float minCoeff = 0.1f)
    {
        return minCoeff + DigMetods.CalculateCoefficient(targetValue, minValue, maxValue) * (1 - minCoeff);
    }
    #endregion
}
