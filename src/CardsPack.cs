/*
 * Holds a card pack's country and pack number, serialized as CardsPackData, and derives two string
 * keys from them: with PackID 3, Tag gives Pack3 and UnityIAPID gives Pack_{CountryID}_3.
 */
using System;
using UnityEngine;
using SolraRix;

[System.Serializable]
public class CardsPackData
{
    public string CountryID;
    public int PackID;

    public string Tag{
        get { return string.Format("Pack{0}", PackID); }
    }
}

public class CardsPack : PRIDERELScriptableObject
{
    public CardsPackData  Data = new CardsPackData();

    [ExposeProperty]
    public string UnityIAPID {
        get { return string.Format("Pack_{0}_{1}", Data.CountryID, Data.PackID); }
    }

    public string CountryID{
        get { return Data.CountryID; }
    }

    public int PackID{
        get { return Data.PackID; }
    }

    public Sprite SpriteLock;
    public Sprite SpriteUnlock;
}
