/*
 * Checks the static rules behind the game: sprite and text lookup by language on GameManager, plus
 * GameRule's role stats, weapon data, price tables and clock, each asserted against fixed table
 * values.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void SpritesFallBackToChineseAndTextsFollowTheLanguage()
    {
        var manager = GameManager.Instance();
        var image = new GameObject("Image").AddComponent<Image>();
        manager.languageID = LanguageID.English;
        // Image_00051 still loads in English, while an unknown sprite name returns null.
        // Text_00029 switches between its English and Chinese strings as languageID changes.
        manager.SetImageSprite(image, "Image_00051", true);
        Assert.Equal("Image_00051", image.sprite.name);
        Assert.Null(ImageController.Instance.GetSpriteResource(LanguageID.English, "Image_99999"));
        Assert.Equal("Not enough diamonds.", manager.GetMutiLanguage("Text_00029"));
        manager.languageID = LanguageID.Chinese;
        Assert.Equal("钻石不足", manager.GetMutiLanguage("Text_00029"));
    }

    [Fact]
    public void RoleStatsGrowWithLevelUpToTheirCaps()
    {
        // Asking for level 10 returns level 11 with its stats, and jumpMax marks that jump 4 is
        // capped. NLDS at 15 likewise reports skillMax with uniqueSkill 6.
        var runner = GameRule.GetRoleInfo(RoleType.LSL, 10);
        Assert.Equal(new[] { 11, 300, 150, 3, 4, 2200, 0 },
            new[] { runner.level, runner.hp, runner.atk, runner.uniqueSkill, runner.jump, runner.price, runner.unlockPrice });
        Assert.True(runner.jumpMax);
        Assert.Equal("跑者", runner.name);
        var mage = GameRule.GetRoleInfo(RoleType.NLDS, 15);
        Assert.Equal(6, mage.uniqueSkill);
        Assert.True(mage.skillMax);
        Assert.Equal(38888, mage.unlockPrice);
        Assert.Equal(Feature.Atk, GameRule.GetRoleInfo(RoleType.JYN, 0).feature);
        Assert.Equal(3, GameRule.GetRoleInfo(RoleType.MRJH, 4).jump);
    }

    [Fact]
    public void WeaponsComeFromThePropDataAndPricesFromTheLevel()
    {
        // IonGun at 3 reports level 0 with coin 1000, atk 30 and 12 bullets. BaseGun at 2 costs
        // 840 and reports -1 bullets, and an undefined GunType gives null.
        var ion = GameRule.GetWeaponInfo(GunType.IonGun, 3);
        Assert.Equal(new[] { 0, 1000, 30 }, new[] { ion.level, ion.coin, ion.atk });
        Assert.Equal(12f, ion.bullets);
        Assert.Equal(40, GameRule.GetWeaponInfo(GunType.ImpulseGun, 0).atk);
        var gun = GameRule.GetWeaponInfo(GunType.BaseGun, 2);
        Assert.Equal(840, gun.coin);
        Assert.Equal(-1f, gun.bullets);
        Assert.Null(GameRule.GetWeaponInfo((GunType)99, 0));
        // Revive price rises with the count, up to 99999 at 100. Score-to-coin maps 500 to 100 and
        // 25000 to 250.
        Assert.Equal(new[] { 900, 180, 700, 1400, 400, 99999, 100, 250 }, new[] {
            GameRule.GetLifePrice(3), GameRule.GetHpPrice(2), GameRule.GetUniqueSkillPrice(1), GameRule.GetTapPrice(2),
            GameRule.GetRevivePrice(2), GameRule.GetRevivePrice(100), GameRule.GetMaxScoreToCoin(500), GameRule.GetMaxScoreToCoin(25000) });
        // Now counts whole seconds from the same epoch the test builds here; the 2-second window
        // covers the gap between the two clock reads.
        var since2016 = (int)(System.DateTime.UtcNow - new System.DateTime(2016, 1, 1)).TotalSeconds;
        Assert.InRange(GameRule.Now(), since2016 - 2, since2016 + 2);
    }
}
