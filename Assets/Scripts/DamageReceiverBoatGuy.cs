/*
 * The boat crew's receiver, with all behaviour inherited from OfficerDamageReceiver.
 */
using UnityEngine;

public class DamageReceiverBoatGuy : OfficerDamageReceiver { }
