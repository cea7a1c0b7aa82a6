/*
 * Holds sprite lists and two single sprites as serialized fields, shared through its
 * ManualSingletonMono base, and has no methods of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteManager : ManualSingletonMono<SpriteManager>
{
    public List<Sprite> listFish;
    public List<Sprite> listQuestMain;
    public List<Sprite> listQuestDaily;
    public List<Sprite> listGunInGame;
    public List<Sprite> listNumGun;
    public List<Sprite> listFairyInGame;
    public List<Sprite> listFairyInStore;
    public List<Sprite> listFairyCircle;
    public List<Sprite> listBg;
    public List<Sprite> listBoss;
    public Sprite spinE;
    public Sprite spinV;
}
