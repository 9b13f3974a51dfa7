/*
 * The cavalry receiver, with all behaviour inherited from OfficerDamageReceiver.
 */
using UnityEngine;

public class CavDamageReceiver : OfficerDamageReceiver { }
