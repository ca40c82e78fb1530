/*
 * Runs a boss's attack cycle. ResetSkillStatus picks a random skill and loads its wind-up time,
 * and Update counts that down while the game is on, then triggers the attack. The chosen
 * MonsterAttack calls ResetSkillStatus again when its reload runs out. attackSkill, skillLoading
 * and skillActionid are parallel lists read at the same index.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

public class BossSkillController : MonoBehaviour
{


    public List<MonsterAttack> attackSkill = new List<MonsterAttack>();
    public List<float> skillLoading = new List<float>();
    public List<int> skillActionid = new List<int>();
    public bool isSkillDone = false;
    private int _attackAction;
    private int skillCount;
    private int skillIndex = -1;
    private float currentLoadingTime;


    private GameManager _manager;
    public Monster _monster;

    private MonsterAttack currentAttack;

    void Start()
    {
        skillCount = skillLoading.Count;
        _manager = MonoSingleton<GameManager>.Instance();
        ResetSkillStatus();
    }

    public void ResetSkillStatus()
    {
        isSkillDone = true;
        // Integer Random.Range excludes its maximum. With three skills and gameHardDegree below
        // 10, the index is 0 or 1, so the last skill opens up only at 10 or above.
        skillIndex = UnityEngine.Random.Range(0, MonoSingleton<GameManager>.Instance().gameHardDegree / 10 > 0 ? attackSkill.Count : attackSkill.Count - 1);
        currentLoadingTime = skillLoading[skillIndex];
        currentAttack = attackSkill[skillIndex];
        _attackAction = skillActionid[skillIndex];
    }

    public MonsterAttack CurrentAttack
    {
        get
        {
            return currentAttack;
        }
    }

    public void TriggerAttack()
    {
        // A value of -1 marks a skill that makes no status change on the monster.
        if (this._attackAction != -1)
        {
            _monster.ChangeStatus((RoleStatus)_attackAction);
        }
        CurrentAttack.DoAttack(_monster, this);
    }

    // Update is called once per frame
    void Update()
    {
        if (_manager.IsGameOn)
        {
            // isSkillDone is true while the wind-up runs and false from the attack until the next
            // reset, so only one attack fires per cycle.
            if (isSkillDone && currentLoadingTime > 0f)
            {
                currentLoadingTime -= UnityEngine.Time.deltaTime;
                if (currentLoadingTime <= 0f)
                {
                    TriggerAttack();
                    isSkillDone = false;
                }
            }
        }
    }
}
