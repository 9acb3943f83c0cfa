/*
 * A troop whose attack passes its full current damage to the target's DamageTroop.
 */
using UnityEngine;

public class Infantry : Troop
{

    public override void Attack(Troop troopToAttack)
    {
        Debug.Log("Atacando como infanteria");
        troopToAttack.DamageTroop(MyCurrentDamage);
    }

}
