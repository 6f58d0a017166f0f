/*
 * Item IDs grouped by hundreds: diamonds and the K coin at 1 to 4, stones from 101, card chips
 * from 201, and tools from 801.
 */
using UnityEngine;

public enum ClientItem_E
{
    RedDiamond = 1,
    GreenDiamond = 2,
    BlueDiamond = 3,
    NewYearKCoin = 4,

    GreenStone = 101,
    YellowStone = 102,
    RedStone = 103,

    CardChip10 = 201,
    CardChip50 = 202,
    CardChip100 = 203,

    Kettle = 801,
    Scissors = 802,
    Fertilizer = 803
};
