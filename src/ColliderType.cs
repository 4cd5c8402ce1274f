/*
 * Numbered variants use their base value as the tens digit, so Enemy3 is 13 and PlayerAlly5 is 25.
 */
using UnityEngine;

public enum ColliderType{ Enemy = 1, Enemy1 = 11, Enemy2 = 12, Enemy3 = 13, Enemy4 = 14, Box = 3, Player = 2, PlayerAlly1 = 21, PlayerAlly2 = 22, PlayerAlly3 = 23, PlayerAlly4 = 24, PlayerAlly5 = 25, PlayerAlly6 = 26 };
