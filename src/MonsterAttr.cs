/*
 * Holds a monster's combat stats and handles its damage and death. Awake fills hp, attack,
 * defense, speed and bullet values from the monster's config entry at the current chapter level;
 * in Defend mode hp instead comes from the defend controller, chosen by the clone's name. Update
 * and OnWillRenderObject together track whether the monster was drawn since the last frame, and
 * AddjustHP ignores damage while it is off screen or already dead. When hp reaches zero, AddjustHP
 * spawns an explosion, drops items, credits kills or score depending on game mode, and destroys
 * the object.
 */
using System;
using LitJson;
using PathologicalGames;
using UnityEngine;

public class MonsterAttr : Attribute {

    public int ID;
    public float bulletspeed;
    public float bulletrate;
    private int difficult;
    public GameObject bome;
    public GameObject enemyHurt;
    private DropItemControl dropControl;
    private SpecialAttrEffectControl specialEffect;
    /// <summary>
    /// Set before Destroy takes effect so any later AddjustHP call in the same frame returns early
    /// instead of handling death a second time.
    /// </summary>
    private bool isDead = false;
    private GameController control;
    public bool isRendering;
    private float lastTime;
    private float curtTime;
    private Transform myTransform;

    void Awake() {
        myTransform=transform;
        GameObject obj = GameObject.FindWithTag("GameController");
        dropControl = obj.GetComponent<DropItemControl>();
        specialEffect = obj.GetComponent<SpecialAttrEffectControl>();
        control = obj.GetComponent<GameController>();
        // ID must already be set when Awake runs; each stat array is indexed by the chapter level,
        // so it needs an entry at that index.
        MonsterModel monsterModel = GameConfig.dicMonster[ID];
        difficult = Globe.CurChapterLevel;
        if (Globe.gamemode == GameModeEnum.Defend) {
            // A name that matches no case keeps whatever hp the object already had.
            switch (name) {
                case "dengguai(Clone)":
                case "dengguaiSpec(Clone)":
                    hp = control.defendControl.dengGuaiHp;
                    break;
                case "biaoguai(Clone)":
                case "biaoguaiSpec(Clone)":
                    hp = control.defendControl.biaoGuaiHP;
                    break;
                case "guideng(Clone)":
                case "guidengSpec(Clone)":
                    hp = control.defendControl.guiDengHP;
                    break;
                case "qiangui(Clone)":
                    hp = control.defendControl.qianGuiHP;
                    break;
            }
        } else {
            hp = monsterModel.hp[difficult];
        }
        attack = monsterModel.attack[difficult];
        defend = monsterModel.defend[difficult];
        movespeed = monsterModel.movespeed[difficult];
        bulletspeed = monsterModel.bulletspeed[difficult];
        bulletrate = monsterModel.bulletrate[difficult];
        SkillModel skillModel = GameConfig.dicSkill[monsterModel.skillID];
        atkValue = Formula.CalAtkValue(attack, skillModel.Coefficient1, skillModel.Coefficient2);
        atkMin = Formula.CalAtkMin(attack, skillModel.Coefficient1, skillModel.Coefficient2, skillModel.Coefficient3);
        passiveReduce = 0;
        atkReduceByDef = Formula.CalAtkReduceByDefend(defend, passiveReduce);
        coefficient3 = skillModel.Coefficient3;
    }

    void Start() {
        isDead = false;
    }
    void Update() {
        // curtTime only changes when OnWillRenderObject runs, so this is true only if the monster
        // was drawn since the previous Update; on the first frame both are 0, so it is false.
        isRendering = (curtTime != lastTime) ? true : false;
        lastTime = curtTime;
        if (Globe.gamemode == GameModeEnum.Defend) {
            // Reaching x <= -5 costs the player 5% of max HP (maxHP 1000 gives -50) and removes
            // the monster without death handling or score.
            if (myTransform.localPosition.x <= -5) {
                control.curPlayerAttr.AddjustHP(-control.curPlayerAttr.maxHP *0.05f);
                Destroy(gameObject);
            }
        }
    }
    void OnWillRenderObject() {
        curtTime = Time.time;
    }
    public bool AddjustHP(float add, PlayerAttribute attr,bool showHurtEffect = false) {
        if (isDead) {
            return false;
        }
        // Off-screen monsters cannot be hurt or killed.
        if (!isRendering) {
            return false;
        }
        hp += add;
        if (add < 0) {//受伤
            GameController.GetMusic().PlayLayerSound(MusicID.SE_enemyHurt,1);
            if (showHurtEffect) {
                Vector3 pos=transform.position;
                pos.x++;
                pos.z =-1;
                PoolManager.Pools["Container"].Spawn(enemyHurt.transform,pos,enemyHurt.transform.rotation);
            }
            //health recover by hurt
            float magicValue = UserData.GetMagicValue(MagicTypeEnum.HpRecoverByHurt);
            // add is negative for damage, so this heals the attacker: 200 damage with a magic
            // value of 0.01 restores 2 HP.
            attr.AddjustHP(-magicValue * add);
            //临时技能掉血回血
            if (control.temporaryHpRecoverByHurt) {
                // The temporary skill adds 0.15% of damage dealt: 200 damage restores 0.3 HP.
                attr.AddjustHP(-0.0015f*add);
            }
        }
        if (hp <= 0) {
            GameController.GetMusic().PlayLayerSound(MusicID.SE_enemyDestroyed,1);
            hp = 0;
            Vector3 pos = transform.position;
            pos.z = bome.transform.position.z;
            //爆炸
            PoolManager.Pools["Container"].Spawn(bome.transform, pos, transform.rotation);
            if (Globe.gamemode == GameModeEnum.Defend) {
                // The Spec checks apply to biaoguaiSpec as well, so it drops item 51 instead of
                // chain-killing.
                if (name.IndexOf("Spec") >= 0) {
                    if (name.IndexOf("biaoguaiSpec") >= 0) {
                        dropControl.CreateItem(51,1,pos);
                    } else {
                        // For example, "dengguaiSpec(Clone)" becomes "dengguai(Clone)", and every
                        // enemy with exactly that name is given damage equal to its hp; only those
                        // on screen die.
                        string a = name.Replace("Spec","");
                        GameObject[] obj = GameObject.FindGameObjectsWithTag("Enemy");
                        foreach(GameObject o in obj) {
                            if (a == o.name) {
                                MonsterAttr ma = o.GetComponent<MonsterAttr>();
                                ma.AddjustHP(-ma.hp,control.curPlayerAttr);
                            }
                        }
                    }

                } else if(name.IndexOf("qiangui")>=0){
                    control.defendControl.ScoreToDouble();
                    InformationManager.Add(InformationEnum.DefendScoreDouble,new string[]{});
                } else {
                    // Values 0 to 4 out of 0 to 99 give a 5% chance of dropping item 3.
                    int a = UnityEngine.Random.Range(0,100);
                    if (a<5) {
                        dropControl.CreateItem(3, 1, pos);
                    }
                }
            } else {
                dropControl.GetItem(ID + "_0", pos, BattleEventType.MonsterWave);
            }
            
            isDead = true;
            specialEffect.TriggerPassive(null,TriggerEnum.DestroyOne);
            int viceID;
            // viceID is the other member of the pair, the one that is not the current player.
            if (control.curPlayerAttr.id == control.viceplayerAttr.id) {
                viceID = control.playerAttr.id;
            } else {
                viceID = control.viceplayerAttr.id;
            }
            //合作模式数据计算
            if (Globe.gamemode == GameModeEnum.Chapter) {
                UserData.KillOne(control.curPlayerAttr.strName, viceID, true);
                control.UpdateKillShow();
            } else if (Globe.gamemode == GameModeEnum.Defend) {
                // Projects the world position through the main camera into UI camera space, where
                // the score popup is placed.
                Vector3 v = Camera.main.WorldToScreenPoint(myTransform.position);
                Vector3 v1 = UICamera.currentCamera.ScreenToWorldPoint(v);
                v1.z = 0;
                // Spec monsters are worth 50, ordinary biaoguai 10, and all others 20.
                if (name.IndexOf("Spec") >= 0) {
                    control.defendControl.AddScore(50, control.curPlayerAttr.strName,viceID,v1);
                } else if (name.IndexOf("biaoguai")>=0) {
                    control.defendControl.AddScore(10, control.curPlayerAttr.strName, viceID,v1);
                } else {
                    control.defendControl.AddScore(20, control.curPlayerAttr.strName, viceID,v1);
                }
            }
            
            Destroy(gameObject);
            // Returns false both when ignored and on death; true means the monster survived the
            // change.
            return false;
        }
        return true;
    }

   
}
