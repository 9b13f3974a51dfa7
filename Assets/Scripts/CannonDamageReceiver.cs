/*
 * The enemy cannon's receiver, with all behaviour inherited from OfficerDamageReceiver.
 */
using UnityEngine;

public class CannonDamageReceiver : OfficerDamageReceiver { }
