/*
 * Performs one boss attack. DoAttack starts a coroutine that spawns castEntity once per attack
 * position, waiting coolingTime[i] after each spawn. It also starts a reload timer, and when that
 * timer runs out while the game is on, the owning BossSkillController picks its next skill. Each
 * bullet gets its spawn position, its delay, the attack type and the monster's damage. It also
 * gets a velocity or force from shootForce according to attackType.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;

public class MonsterAttack : MonoBehaviour
{
    /// <summary>
    /// attackPosList, coolingTime, delayTime and shootForce are read at the same index, so each
    /// must have at least as many entries as attackPosList.
    /// </summary>
    public List<Transform> attackPosList;
    public List<float> coolingTime;
    public List<float> delayTime;
    public GameObject castEntity;
    public float reloadingTime;
    private int onShootCount;
    private float currentReloadTime;
    public AudioClip doAttackMusicEffect;
    public BulletType attackType;
    public List<float> shootForce;
    private Monster _monster;
    private GameManager _manager;
    private Transform _road;
    public bool enableFire;
    private BossSkillController bosskill;
    public List<Bullet> bullets;
    public void ResetLoadingTime()
    {
        onShootCount = attackPosList.Count;

    }

    void Start()
    {
        ResetLoadingTime();
        _manager = MonoSingleton<GameManager>.Instance();
        _road = _manager.controller.GetMainGame().road;
    }

    public void DoAttack(Monster monster,BossSkillController bossSkillController)
    {
        _monster = monster;
        bosskill = bossSkillController;
        StartCoroutine(LaunchAttack());
        // Reload counts from the start of the attack, not from the last bullet, so the next skill
        // choice can come while this volley is still spawning.
        currentReloadTime = reloadingTime;
        if (doAttackMusicEffect != null)
        {
            MonoSingleton<AudioManager>.Instance().PlayEffect(doAttackMusicEffect, 1f);
        }
    }

    void Update()
    {
        if(_manager.IsGameOn)
        {
            if (currentReloadTime > 0f)
            {
                currentReloadTime -= UnityEngine.Time.deltaTime;
                if (currentReloadTime <= 0f)
                {
                    bosskill.ResetSkillStatus();
                }
            }
        }
    }

    private IEnumerator LaunchAttack()
    {
        // Emptied at each attack, so bullets holds only the current volley.
        bullets.Clear();
        for (int i = 0; i < onShootCount; i++)
        {
            GameObject bomb = Instantiate(castEntity);

            bomb.transform.SetParent(null, false);
            bomb.transform.position = attackPosList[i].position;
            Bullet bullet = bomb.GetComponent<Bullet>();
            bullet.bulletDelayTime = delayTime[i];
            bullet.buttleType = attackType;

            bullet.damage = _monster.damage;
            bullets.Add(bullet);

            switch (attackType)
            {
                case BulletType.Linear:
                    // Linear shots move along x only, and the sign of shootForce sets the
                    // direction.
                    bullet.speed = new Vector3(shootForce[i], 0f, 0f);
                    break;
                case BulletType.Angle:
                    bomb.transform.rotation = attackPosList[i].rotation;
                    // Angle shots take the spawn point's rotation and fly opposite its up vector.
                    bullet.speed = -bullet.transform.up * shootForce[i];
                    break;
                case BulletType.Parabola:
                    bomb.transform.rotation = attackPosList[i].rotation;
                    // Parabola needs castEntity's Bullet to be a BulletParabola, or this cast
                    // throws. Init runs after the force is set.
                    BulletParabola bp = (BulletParabola)bullet;
                    bp.force = -bullet.transform.up * shootForce[i];
                    bp.Init();
                    break;
                default:
                    break;
            }

            // The wait follows every bullet, the last one included.
            yield return new WaitForSeconds(coolingTime[i]);
        }
    }
}
