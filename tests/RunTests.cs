/*
 * Drives GameScene's running game piece by piece: the scrolling background and road, the
 * road-piece borders, coin and diamond pickups, boss skills and their bullets, the role's animator
 * states, the magnet, the start/death/revive TempRole, the countdown, the hurt flash and the
 * result panel's handlers. Tests set the shared GameManager state themselves and advance time with
 * Run or Host.Frame, so speeds are read off the asserted positions. Animation events and trigger
 * contacts arrive through SendMessage, and state behaviours are called directly with the role's
 * Animator. Being an IEventReceiver lets the class own EventDispatcher handlers and clean them up.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RunTests : GameTest, EventReceiver.IEventReceiver
{
    readonly GameManager manager;
    readonly MainGameController controller;

    public RunTests()
    {
        Load("GameScene");
        manager = GameManager.Instance();
        controller = manager.controller;
    }

    /// <summary>
    /// SetGameStart on the scene's TempRole is what activates controller.runPlayer, so every test
    /// that needs a live role goes through here.
    /// </summary>
    RoleController StartRole()
    {
        At<TempRole>("TempRole").SetGameStart();
        return controller.runPlayer;
    }

    static Collider2D Collider(string path) { return At<Collider2D>(path); }

    [Fact]
    public void LayersAndRoadMoveWhileTheGameIsOnAndWrapPastTheBorder()
    {
        var near0 = Scenes.At("Background/Near0").transform;
        // With IsGameOn still false, a full second passes without the near layer moving.
        Run(1);
        Assert.Equal(0, near0.position.x);
        manager.IsGameOn = true;
        // One second of play moves the near layer and the road 4 units but the sky only 0.5, so
        // the layers scroll at different speeds.
        Run(1);
        Assert.Equal(-4, near0.position.x, 2);
        Assert.Equal(-0.5f, Scenes.At("Background/Sky0").transform.position.x, 2);
        Assert.Equal(-4, controller.GetMainGame().road.position.x, 2);
        // After 9.5 s in all, the near layer has passed the border and wrapped: near0 is now
        // near[1], sitting 24 units right of near[0]. Meanwhile sky[0] sits at -4.75, matching 9.5
        // × 0.5.
        Run(8.5f);
        var move = At<BGDoMove>("Background");
        Assert.Same(near0, move.near[1]);
        Assert.Equal(move.near[0].position.x + 24, near0.position.x, 2);
        Assert.Equal(0, move.sky[0].position.x + 4.75f, 2);
    }

    [Fact]
    public void BackgroundChangeRunsThroughItsAnimationEvents()
    {
        // Built inactive so _animator is assigned before the component wakes; GameChangeStart then
        // activates the object, stops monster creation and sets Change.
        var go = new GameObject("BgChange");
        go.SetActive(false);
        var change = go.AddComponent<BGChangeController>();
        change._animator = go.AddComponent<Animator>();
        controller.GetMainGame().creator.enabelCreatorMonstor = true;
        change.GameChangeStart();
        Assert.True(go.activeSelf);
        Assert.False(controller.GetMainGame().creator.enabelCreatorMonstor);
        Assert.True(change._animator.GetBool("Change"));
        // SendMessage delivers the Change animation's events in order: SceneChange hides Day and
        // shows backgrounds[1], then ResetGameSpeed, then GameChangeDone.
        go.SendMessage("SceneChange");
        Assert.False(Scenes.At("Background/Day").activeSelf);
        Assert.True(controller.backgrounds[1].activeSelf);
        // While the role is invincible, ResetGameSpeed leaves a slowed timeScale alone; otherwise
        // it restores 1.
        Time.timeScale = 0.5f;
        controller.runPlayer.isInvincible = true;
        go.SendMessage("ResetGameSpeed");
        Assert.Equal(0.5f, Time.timeScale);
        controller.runPlayer.isInvincible = false;
        go.SendMessage("ResetGameSpeed");
        Assert.Equal(1, Time.timeScale);
        // Pausing sets the animator speed to 0 only while the change object is active. Once
        // GameChangeDone has hidden it, PauseBgChange(true) leaves the speed at 1.
        change.PauseBgChange(true);
        Assert.Equal(0, change._animator.speed);
        change.PauseBgChange(false);
        go.SendMessage("GameChangeDone");
        Assert.False(go.activeSelf);
        change.PauseBgChange(true);
        Assert.Equal(1, change._animator.speed);
    }

    [Fact]
    public void RoadPieceTurnsMonstersOnAtTheRightBorderOnly()
    {
        // RoadChange sits on a child. Reaching the right border destroys the parent piece and
        // turns monster creation on, while the left border does neither.
        var piece = new GameObject("RoadPiece");
        var edge = new GameObject("Edge");
        edge.transform.SetParent(piece.transform);
        edge.AddComponent<RoadChange>();
        edge.SendMessage("OnTriggerEnter2D", Collider("MainGame/Left"));
        // Destroy takes effect at the end of the frame, and a destroyed Unity object converts to
        // false, which is what the piece checks rely on.
        Host.Frame();
        Assert.True(piece);
        Assert.False(controller.GetMainGame().creator.enabelCreatorMonstor);
        edge.SendMessage("OnTriggerEnter2D", Collider("MainGame/Right"));
        Host.Frame();
        Assert.False(piece);
        Assert.True(controller.GetMainGame().creator.enabelCreatorMonstor);
    }

    [Fact]
    public void CoinsArePulledCollectedAndFlyToTheirCounters()
    {
        var role = StartRole();
        float collected = 0;
        // GoldChange carries the amount as FloatEventParameters, so summing it shows one SmallGold
        // is worth 10.
        EventDispatcher.AddEventHandler(EventMessageType.GoldChange, this, p => collected += ((FloatEventParameters)p).value);
        var coin = new GameObject("Coin");
        coin.transform.SetParent(controller.GetMainGame().road);
        coin.transform.position = new Vector3(5, 0, 0);
        coin.AddComponent<GoldIcon>().goldType = GoldType.SmallGold;
        coin.AddComponent<SpriteRenderer>();
        Host.Frame();
        // The magnet's trigger pulls the coin from x 5 to within half a unit of x 0 in 0.6 s;
        // touching the body then collects it.
        coin.SendMessage("OnTriggerEnter2D", role.transform.Find("Magnet").GetComponent<Collider2D>());
        Run(0.6f);
        Assert.InRange(coin.transform.position.x, 0, 0.5f);
        coin.SendMessage("OnTriggerEnter2D", role.body);
        Host.Frame();
        Assert.False(coin);
        Assert.Equal(10, collected);
        // Collecting spawns a Gold(Clone) under the road plus an SE_eatGold audio object, and the
        // clone is gone after 1.2 s.
        var flying = Scenes.At("MainGame/Road/Gold(Clone)");
        Assert.NotNull(flying);
        Assert.NotNull(GameObject.Find("Audio/SE_eatGold"));
        Run(1.2f);
        Assert.False(flying);
        // Removed here so the later pickups in this test add nothing to collected.
        EventDispatcher.CleanSelfEventHanler(this);

        // A DiamondCollect object is placed for the auto-moving diamond. Within 1.3 s the diamond
        // switches to the UiEffect sorting layer and is destroyed, with its clip played through
        // AudioManager's AudioSource.
        new GameObject("DiamondCollect").transform.position = new Vector3(5, 5, 0);
        var diamond = new GameObject("Diamond");
        // Kept inactive until isAutoMove and musicEffect are set, so the component has them when
        // it wakes.
        diamond.SetActive(false);
        var icon = diamond.AddComponent<DiamondIcon>();
        icon.isAutoMove = true;
        icon.musicEffect = Resources.Load<AudioClip>("Audios/SE_close");
        diamond.AddComponent<SpriteRenderer>();
        diamond.SetActive(true);
        Run(0.1f);
        Assert.Equal("UiEffect", diamond.GetComponent<SpriteRenderer>().sortingLayerName);
        Run(1.2f);
        Assert.False(diamond);
        Assert.NotNull(AudioManager.Instance().GetComponent<AudioSource>());

        // Either pickup type is destroyed when it reaches the left border uncollected.
        foreach (var type in new[] { typeof(GoldIcon), typeof(DiamondIcon) })
        {
            var lost = new GameObject("Lost");
            lost.AddComponent(type);
            lost.AddComponent<SpriteRenderer>();
            Host.Frame();
            lost.SendMessage("OnTriggerEnter2D", Collider("MainGame/Left"));
            Host.Frame();
            Assert.False(lost);
        }
    }

    [Fact]
    public void BossPicksASkillByDifficultyThenAttacksAndReloads()
    {
        // Bullet templates live under an inactive parent, so the templates themselves never run
        // their updates.
        var templates = new GameObject("Templates");
        templates.SetActive(false);
        var bomb = new GameObject("Bomb");
        bomb.transform.SetParent(templates.transform);
        bomb.AddComponent<BombMove>();
        // The boss stays inactive while its components are wired, so BossSkillController wakes
        // with _monster and its skill lists already set.
        var boss = new GameObject("Boss");
        boss.SetActive(false);
        boss.AddComponent<Animator>();
        var monster = boss.AddComponent<Monster>();
        monster.damage = 15;
        var skills = boss.AddComponent<BossSkillController>();
        skills._monster = monster;
        var linear = Attack(boss, BulletType.Linear, bomb, 0);
        var angle = Attack(boss, BulletType.Angle, bomb, 180);
        var arc = new GameObject("Arc");
        arc.transform.SetParent(templates.transform);
        arc.AddComponent<BulletParabola>();
        var parabola = Attack(boss, BulletType.Parabola, arc, 0);
        // Two skills, each with 0.5 s of loading. Linear plays MonsterAttack0, while angle has
        // action id -1.
        skills.attackSkill = new List<MonsterAttack> { linear, angle };
        skills.skillLoading = new List<float> { 0.5f, 0.5f };
        skills.skillActionid = new List<int> { (int)RoleStatus.MonsterAttack0, -1 };
        boss.SetActive(true);
        Host.Frame();

        // Seeding Random makes the 20 picks repeatable. At the default difficulty only linear is
        // ever chosen, and difficulty 10 brings angle into the pool.
        Random.InitState(1);
        var picked = new HashSet<MonsterAttack>();
        for (int i = 0; i < 20; i++) { skills.ResetSkillStatus(); picked.Add(skills.CurrentAttack); }
        Assert.Equal(new[] { linear }, picked);
        manager.gameHardDegree = 10;
        for (int i = 0; i < 20; i++) { skills.ResetSkillStatus(); picked.Add(skills.CurrentAttack); }
        Assert.Equal(2, picked.Count);

        // With 0.5 s of loading there are no bullets at 0.4 s. By 0.7 s the boss has played
        // MonsterAttack0 and fired one bullet per attack point, each carrying the monster's damage
        // 15.
        manager.gameHardDegree = 1;
        skills.ResetSkillStatus();
        manager.IsGameOn = true;
        Run(0.4f);
        Assert.Empty(linear.bullets);
        Run(0.3f);
        Assert.Equal((int)RoleStatus.MonsterAttack0, boss.GetComponent<Animator>().GetInteger("AniState"));
        Assert.False(skills.isSkillDone);
        Assert.Equal(2, linear.bullets.Count);
        Assert.Equal(new[] { 15, 15 }, new[] { linear.bullets[0].damage, linear.bullets[1].damage });
        // The first bullet's speed equals shootForce -5 and it has already left x 0. The second,
        // with delayTime 1, is still at its point's x of 1.
        Assert.Equal(-5, linear.bullets[0].speed.x);
        Assert.True(linear.bullets[0].transform.position.x < -0.5f);
        Assert.Equal(1, linear.bullets[1].transform.position.x, 3);
        // The skill reports done after the 1 s reload.
        Run(1.1f);
        Assert.True(skills.isSkillDone);

        // Attack points rotated 180 degrees give the angle attack a straight-down speed of (0,
        // -5). The parabola attack puts 5 into both force.y and speed.y.
        angle.DoAttack(monster, skills);
        Assert.Equal(0, angle.bullets[0].speed.x, 3);
        Assert.Equal(-5, angle.bullets[0].speed.y, 3);
        parabola.DoAttack(monster, skills);
        Assert.Equal(5, ((BulletParabola)parabola.bullets[0]).force.y, 3);
        Assert.Equal(5, parabola.bullets[0].speed.y, 3);
    }

    /// <summary>
    /// Adds a MonsterAttack with two attack points at x 0 and x 1, both rotated by degrees. Each
    /// point gets cooling 0.1 s, delays 0 and 1 s, and shoot force -5, with a 1 s reload; bullets
    /// starts empty and fills as the attack fires.
    /// </summary>
    static MonsterAttack Attack(GameObject boss, BulletType type, GameObject bullet, float degrees)
    {
        var attack = boss.AddComponent<MonsterAttack>();
        attack.attackType = type;
        attack.castEntity = bullet;
        attack.attackPosList = new List<Transform>();
        for (int i = 0; i < 2; i++)
        {
            var at = new GameObject("At" + i).transform;
            at.position = new Vector3(i, 0, 0);
            at.rotation = Quaternion.Euler(0, 0, degrees);
            attack.attackPosList.Add(at);
        }
        attack.coolingTime = new List<float> { 0.1f, 0.1f };
        attack.delayTime = new List<float> { 0, 1 };
        attack.shootForce = new List<float> { -5, -5 };
        attack.reloadingTime = 1;
        attack.bullets = new List<Bullet>();
        return attack;
    }

    [Fact]
    public void BulletsFallOrHurtTheRoleUnlessItIsInvincible()
    {
        var role = StartRole();
        // Init launches the arc from force (-2, 3). After 1 s it is 2 units left and has fallen
        // below its start, with y between -2.5 and -1.5.
        var arc = new GameObject("Arc").AddComponent<BulletParabola>();
        arc.force = new Vector2(-2, 3);
        arc.Init();
        Run(1);
        Assert.Equal(-2, arc.transform.position.x, 2);
        Assert.InRange(arc.transform.position.y, -2.5f, -1.5f);
        arc.damage = 10;
        arc.SendMessage("OnTriggerEnter2D", role.body);
        Host.Frame();
        Assert.False(arc);

        // The bomb is destroyed on contact whether or not the role is invincible, but only the
        // non-invincible pass takes its damage.
        foreach (var invincible in new[] { true, false })
        {
            role.isInvincible = invincible;
            var bomb = new GameObject("Bomb").AddComponent<BombMove>();
            bomb.damage = 30;
            bomb.SendMessage("OnTriggerEnter2D", role.body);
            Host.Frame();
            Assert.False(bomb);
        }
        Assert.Equal(60, role.curHp);
        // A bomb ignores the right border and is destroyed only at the left one.
        var missed = new GameObject("Bomb").AddComponent<BombMove>();
        missed.SendMessage("OnTriggerEnter2D", Collider("MainGame/Right"));
        Host.Frame();
        Assert.True(missed);
        missed.SendMessage("OnTriggerEnter2D", Collider("MainGame/Left"));
        Host.Frame();
        Assert.False(missed);
    }

    [Fact]
    public void RoleStatesSetStatusBodyAndGravity()
    {
        var role = StartRole();
        var animator = role.GetComponent<Animator>();
        var info = animator.GetCurrentAnimatorStateInfo(0);
        // The shadow is hidden first so RoleRun's OnStateEnter can be seen to show it again.
        role.shadow.gameObject.SetActive(false);
        var run = new RoleRun();
        run.OnStateEnter(animator, info, 0);
        Assert.True(role.shadow.gameObject.activeSelf);
        Assert.Equal(RoleStatus.Run, role.playerStatus);
        Assert.Equal((int)RoleStatus.Run, animator.GetInteger("AniState"));
        // In Run, an hp of 0 moves the role to Dead on the next update.
        role.curHp = 0;
        run.OnStateUpdate(animator, info, 0);
        Assert.Equal(RoleStatus.Dead, role.playerStatus);

        // The jump states swap the body collider to jumpSize, and the jump exit puts runSize back.
        // OnStateUpdate copies the state's normalized time into role.stateInfo.
        var jump = new RoleJump();
        jump.OnStateEnter(animator, info, 0);
        Assert.Equal(role.jumpSize.y, role.body.size.y);
        Host.SetNormalizedTime(animator, 0.3f);
        jump.OnStateUpdate(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
        Assert.Equal(0.3f, role.stateInfo.normalizedTime);
        jump.OnStateExit(animator, info, 0);
        Assert.Equal(role.runSize.y, role.body.size.y);
        new RoleJump2().OnStateEnter(animator, info, 0);
        Assert.Equal(RoleStatus.Jump2, role.playerStatus);
        Assert.Equal(role.jumpSize.y, role.body.size.y);

        // Fly zeroes the vertical velocity and gravity on entry, then restores gravityScale 1 on
        // exit.
        role.rigid.velocity = new Vector2(3, 3);
        var fly = new RoleFly();
        fly.OnStateEnter(animator, info, 0);
        Assert.Equal(RoleStatus.Fly, role.playerStatus);
        Assert.Equal(0, role.rigid.velocity.y);
        Assert.Equal(0, role.rigid.gravityScale);
        fly.OnStateExit(animator, info, 0);
        Assert.Equal(1, role.rigid.gravityScale);

        // Hurt changes nothing until its animation reaches normalized time 1. It then picks Run on
        // the ground, or Fly once the role is raised to y 2.
        var hurt = new RoleHurt();
        hurt.OnStateEnter(animator, info, 0);
        hurt.OnStateUpdate(animator, info, 0);
        Assert.Equal(RoleStatus.Fly, role.playerStatus);
        Host.SetNormalizedTime(animator, 1);
        hurt.OnStateUpdate(animator, info, 0);
        Assert.Equal(RoleStatus.Run, role.playerStatus);
        role.transform.position = new Vector3(0, 2, 0);
        hurt.OnStateUpdate(animator, info, 0);
        Assert.Equal(RoleStatus.Fly, role.playerStatus);

        new RoleIdle().OnStateEnter(animator, info, 0);
        Assert.Equal(RoleStatus.Idle, role.playerStatus);
        Assert.Equal((int)RoleStatus.Idle, animator.GetInteger("AniState"));
    }

    [Fact]
    public void MagnetCountsDownWhileTheGameIsOn()
    {
        var role = StartRole();
        var magnet = role.transform.Find("Magnet").GetComponent<RoleMagnet>();
        // A 2 s magnet fills magnetImage to 1 and drains it over that time, reaching 0.5 after 1
        // s. The drain pauses while IsGameOn is false, so the magnet expires only after a further
        // 1.1 s of play.
        magnet.DoMagnetEffect(2);
        Assert.True(magnet.gameObject.activeSelf);
        Assert.Equal(1, role.magnetImage.fillAmount);
        Run(1);
        Assert.Equal(0.5f, role.magnetImage.fillAmount, 1);
        manager.IsGameOn = false;
        Run(1);
        Assert.Equal(0.5f, role.magnetImage.fillAmount, 1);
        manager.IsGameOn = true;
        Run(1.1f);
        Assert.False(magnet.gameObject.activeSelf);
    }

    [Fact]
    public void TempRoleStartsTheRunDiesRevivesAndExits()
    {
        var temp = At<TempRole>("TempRole");
        var animator = temp.GetComponent<Animator>();
        // TempRole begins in the Brith state.
        Assert.Equal((int)RoleStatus.Brith, animator.GetInteger("AniState"));
        // SetGameStart turns the game on, enables the main button, activates runPlayer and moves
        // to Idle.
        temp.SetGameStart();
        Assert.True(manager.IsGameOn);
        Assert.True(controller.mainBtn.interactable);
        Assert.True(controller.runPlayer.gameObject.activeSelf);
        Assert.Equal((int)RoleStatus.Idle, animator.GetInteger("AniState"));
        temp.ChangeToDead();
        Assert.Equal((int)RoleStatus.Dead, animator.GetInteger("AniState"));
        controller.runPlayer.curHp = 0;
        // TempRoleDead holds hp at 0 until its animation completes. It then revives: hp 100,
        // runPlayer back in Run, TempRole in Idle.
        var dead = new TempRoleDead();
        dead.OnStateEnter(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
        dead.OnStateUpdate(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
        Assert.Equal(0, controller.runPlayer.curHp);
        Host.SetNormalizedTime(animator, 1);
        dead.OnStateUpdate(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
        Assert.Equal((int)RoleStatus.Idle, animator.GetInteger("AniState"));
        Assert.Equal(100, controller.runPlayer.curHp);
        Assert.Equal(RoleStatus.Run, controller.runPlayer.playerStatus);
        // TempRoleExit hides the TempRole on its first update.
        var exit = new TempRoleExit();
        exit.OnStateEnter(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
        exit.OnStateUpdate(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
        Assert.False(temp.gameObject.activeSelf);
    }

    [Fact]
    public void CountdownEndResumesGameRoleMonstersAndHides()
    {
        var role = StartRole();
        // Everything the countdown resumes is frozen first: game off, timeScale 0 and both
        // animators at speed 0.
        manager.IsGameOn = false;
        Time.timeScale = 0;
        role.GetComponent<Animator>().speed = 0;
        var monster = new GameObject("Monster");
        monster.AddComponent<Animator>().speed = 0;
        controller.currentMonster = monster.AddComponent<Monster>();
        var countdown = new GameObject("Countdown").AddComponent<Animator>();
        countdown.SetBool("isShow", true);
        // Leaving the countdown state resumes all of these and turns monster creation on. It also
        // clears isShow and hides the countdown.
        new TimeLeft().OnStateExit(countdown, countdown.GetCurrentAnimatorStateInfo(0), 0);
        Assert.True(manager.IsGameOn);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new[] { 1f, 1f }, new[] { role.GetComponent<Animator>().speed, monster.GetComponent<Animator>().speed });
        Assert.True(controller.GetMainGame().creator.enabelCreatorMonstor);
        Assert.False(countdown.GetBool("isShow"));
        Assert.False(countdown.gameObject.activeSelf);
        // After 5.1 s the creator has replaced currentMonster with a Monster(Clone) under Road
        // near x 0, and the road has scrolled past -10.
        Run(5.1f);
        Assert.Equal("Monster(Clone)", controller.currentMonster.name);
        Assert.Equal("Road", controller.currentMonster.transform.parent.name);
        Assert.True(controller.GetMainGame().road.position.x < -10);
        Assert.InRange(controller.currentMonster.transform.position.x, -1, 1);
    }

    [Fact]
    public void HurtFlashFadesInThenClears()
    {
        var hurt = new GameObject("Hurt");
        hurt.AddComponent<Image>();
        var flash = hurt.AddComponent<DoHurt>();
        // Alpha is 0 after the first frame. DoHarm raises it within 0.1 s, and it is back to 0 by
        // 0.5 s.
        Host.Frame();
        Assert.Equal(0, hurt.GetComponent<Image>().color.a);
        flash.DoHarm();
        Run(0.1f);
        Assert.True(hurt.GetComponent<Image>().color.a > 0);
        Run(0.4f);
        Assert.Equal(0, hurt.GetComponent<Image>().color.a);
    }

    [Fact]
    public void KeyASpawnsTheTestBackgroundAndTestReadsItsTransform()
    {
        // Test picks up the spawner's t as g22 when it starts.
        var spawner = new GameObject("Spawner").AddComponent<NewBehaviourScript>();
        spawner.t = new GameObject("Target").transform;
        var test = new GameObject("Test").AddComponent<Test>();
        Host.Frame();
        Assert.Same(spawner.t, test.g22);
        // Pressing A spawns BG_Test(Clone) at the scene root, and two frames later there is still
        // exactly one.
        Host.Press(KeyCode.A);
        Host.Frame();
        Host.Frame();
        Assert.NotNull(GameObject.Find("BG_Test(Clone)"));
        Assert.Single(SceneManager.GetActiveScene().GetRootGameObjects(), root => root.name == "BG_Test(Clone)");
    }

    [Fact]
    public void ResultLayerInitialisesDataBeforeViewAndDropsHandlersOnce()
    {
        var result = At<ResultUI>("Canvas/ResultUI");
        // Score 100 at the default difficulty gives 10 gold, the same ratio as 900 to 90.
        result.RefreshResultContent(100, 0, false, controller, 0, 0, 0);
        Assert.Equal("10", result.goldText.text);
        int fired = 0;
        EventDispatcher.AddEventHandler(EventMessageType.GameResult, result, p => fired++);
        // Destroying the panel removes every handler registered with it as receiver, so the
        // following fire reaches none.
        Object.Destroy(result.gameObject);
        Host.Frame();
        EventDispatcher.FireEventHandler(EventMessageType.GameResult, null);
        Assert.Equal(0, fired);
        // A handler added afterwards survives OnViewExit and fires once, so handlers are dropped
        // on destroy and not again on exit. The test removes this one itself.
        EventDispatcher.AddEventHandler(EventMessageType.GameResult, result, p => fired++);
        result.OnViewExit();
        EventDispatcher.FireEventHandler(EventMessageType.GameResult, null);
        Assert.Equal(1, fired);
        EventDispatcher.CleanSelfEventHanler(result);
    }
}
