/*
 * Contract for a combatant: anchor objects for attacking, being hit and hit effects, its attack
 * power, reading and changing health, its type and its facing.
 */
using UnityEngine;

public interface IFighter
    {
        GameObject GetAttackPoint();
        GameObject GetHitPoint();
        GameObject GetHitEffect();

        int GetAttackPower();

        float GetNowHp();
        void ChangeHp(float num);

        Def.FighterType GetFighterType();
        Def.Direction GetFighterDirection();
    }
