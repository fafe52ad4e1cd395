using System;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    public static partial class Scene1
    {
        // The bomb looks for body parts and shields (on one layer) and arrows (on their own).
        const int BodyLayer = 8, ArrowLayer = 9;
        // The arrows' own gravity, world units a second squared.
        const float ArrowGravity = 40f;

        static GameObject arrowPrefab, hintPrefab;

        /// <summary>
        /// The fighters and what a round needs: stickman rigs, arrows and effects, the barrier and the ground,
        /// the camera shake, the holiday gift, the tutorial's hand clip and the revive panel.
        /// Geometry (control 0): the player stands on the left, the enemies on three rows on the right; a
        /// fighter's root is at the hip, its feet 2.3 below, its neck 1.4 above.
        /// </summary>
        static void BuildFighters(Manager manager, UIManager ui, NoelManager noel)
        {
            // What a fighter, a bow or an arrow gets while playing stays empty in its prefab: a stickman has no
            // helmet until an outfit gives it one, and the effects are made on the first hit.
            foreach (string field in new[] { "StickMan.helmet", "StickMan.healthBar", "StickMan.headShottxt", "StickMan.effectSmallFire",
                "StickMan.effectDeadFire", "PlayerController.tay0", "PlayerController.tay1", "BowScript.currentArrow", "BowScript.currentArrow1",
                "BowScript.currentArrow2", "Arrow.effectBloodBody", "Arrow.effectBloodHead", "Arrow.effectExplosion", "CoinEffect.targetCoinIngame" })
                Blanks.keepNull.Add(field);

            manager.poolTF = new GameObject("Pool").transform;
            manager.characterTF = new GameObject("Characters").transform;
            manager.startExpEnough = 3;
            manager.startHp = 10;
            manager.effectBloodBody = Effect("effectBloodBody");
            manager.effectBloodHead = Effect("effectBloodHead");
            manager.effectFireArrow = Effect("effectFireArrow");
            manager.effectIceArrow = Effect("effectIceArrow");
            manager.effectExplosionArrow = Effect("effectExplosionArrow");
            manager.effectSmallFire = Effect("effectSmallFire");
            manager.effectBigFire = Effect("effectBigFire");
            manager.effectTeleport = new GameObject("effectTeleport");
            manager.effectTeleport.AddComponent<ParticleSystem>();
            manager.effectTeleport.SetActive(false);

            var ground = new GameObject("Ground") { tag = "Ground" };
            ground.transform.position = new Vector3(0, -5f, 0);
            ground.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);

            GameObject barrier = new GameObject("Barrier") { tag = "Ground" };
            barrier.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 2.5f);
            barrier.AddComponent<SpriteRenderer>();
            manager.barrier = barrier.AddComponent<BarrierController>();
            manager.barrier.minAndMaxY = new Vector2(-2.5f, 2.5f);
            Set(manager.barrier, "speedMove", 2f);
            Set(manager.barrier, "speedRotate", 90f);
            barrier.SetActive(false);

            var shake = GameObject.Find("Main Camera").AddComponent<ShakeCamera>();
            shake.cam = shake.transform;
            shake.smoothTimeX = shake.smoothTimeY = 0.1f;

            // What a hit, a kill and the health bar show.
            GameObject bar = Prefab("HealthBar");
            bar.AddComponent<HeathBar>();
            Child("progressHealthBar", bar.transform).AddComponent<Image>();
            GameObject headShot = FloatingText("HeadShotTxt", "Headshot");
            headShot.AddComponent<AudioSource>();
            GameObject damageText = FloatingText("DamageGotTxt", "");
            damageText.AddComponent<Rigidbody2D>().gravityScale = 3f;
            GameObject coin = Prefab("CoinEffect");
            coin.AddComponent<SpriteRenderer>();
            Rigidbody2D coinBody = coin.AddComponent<Rigidbody2D>();
            coinBody.mass = 0.5f;
            coinBody.gravityScale = 0.3f;
            CoinEffect coinEffect = coin.AddComponent<CoinEffect>();
            coinEffect.minSpeed = 8f;
            coinEffect.maxSpeed = 12f;

            // Three rows on the right, each a span of x at a height.
            PostionEnemy[] rows =
            {
                new PostionEnemy { minXAndY = new Vector2(4f, -2f), maxXAndY = new Vector2(7.5f, -2f) },
                new PostionEnemy { minXAndY = new Vector2(3f, 0.5f), maxXAndY = new Vector2(6.5f, 0.5f) },
                new PostionEnemy { minXAndY = new Vector2(4.5f, 2.5f), maxXAndY = new Vector2(7.5f, 2.5f) },
            };
            var player = Fighter<PlayerController>("Player", "Player", new Vector3(-6f, -2f), 1f, bar, headShot, damageText, coin);
            player.minXAndMinY = new Vector2(-7.5f, -2.2f);
            player.maxXAndMaxY = new Vector2(-5f, 2f);
            manager.playerPrefab = player.gameObject;

            var enemy = Fighter<EnemyController>("Enemy", "Enemy", new Vector3(6f, -2f), -1f, bar, headShot, damageText, coin);
            enemy.gameObject.tag = "Enemy";
            enemy.minXAndMinY = new Vector2(3f, -2.5f);
            enemy.maxXAndMaxY = new Vector2(8f, 3f);
            enemy.postionEnemys = rows;
            enemy.accelAngle = 200f;
            enemy.accelForce = 10f;
            manager.enemyPrefab = enemy.gameObject;

            var boss = Fighter<BossController>("Boss", "Enemy", new Vector3(6f, -2f), -1f, bar, headShot, damageText, coin);
            boss.isBoss = true;
            boss.minXAndMinY = enemy.minXAndMinY;
            boss.maxXAndMaxY = enemy.maxXAndMaxY;
            boss.postionEnemys = rows;
            boss.accelAngle = 200f;
            boss.accelForce = 10f;
            // In front of the boss: a player's arrow crossing it makes the boss teleport.
            GameObject check = Child("CheckTeleport", boss.transform, 2.5f, 0.5f);
            check.tag = "CheckTeleport";
            var checkBox = check.AddComponent<BoxCollider2D>();
            checkBox.size = new Vector2(1f, 6f);
            checkBox.isTrigger = true;
            check.AddComponent<CheckTeleport>().boss = boss;
            check.SetActive(false);
            boss.checkTeleport = check;
            manager.bossPrefab = boss.gameObject;

            // The boss's entry banner: its first child shows while the boss jumps in.
            ui.animBoss = Ui("animBoss", panels["modeCampainPanel"], false);
            ui.animBoss.AddComponent<Animator>();
            ui.animBoss.AddComponent<AudioSource>();
            Ui("bossComing", ui.animBoss.transform);

            // The end panels: what the round scored, the level, and the video for 70 gold.
            Transform win = panels["endWinModeCampainPanel"], lose = panels["endLoseModeCampainPanel"];
            ui.scoreTxtEndWinGameModeCampain = Text("scoreTxtEndWinGameModeCampain", win);
            ui.levelTxtEndWinGameModeCampain = Text("levelTxtEndWinGameModeCampain", win);
            ui.nameNextBossEndWinGameModeCampain = Text("nameNextBossEndWinGameModeCampain", win);
            ui.watchAdsWinGame = Ui("watchAdsWinGame", win);
            ui.fxWin = Ui("fxWin", win, false);
            ui.animEndWinGame = StoreSkeleton("animEndWinGame", win);
            ui.scoreTxtEndLoseGameModeCampain = Text("scoreTxtEndLoseGameModeCampain", lose);
            ui.levelTxtEndLoseGameModeCampain = Text("levelTxtEndLoseGameModeCampain", lose);
            ui.watchAdsLoseGame = Ui("watchAdsLoseGame", lose);

            // The boss's health bar; the level's progress bar sits in its own frame, which hides while the boss is out.
            ui.healthBarModeCampainPanel = Ui("healthBarModeCampainPanel", panels["modeCampainPanel"]).AddComponent<Image>();
            Transform progress = Ui("progressFrameModeCampainPanel", panels["modeCampainPanel"]).transform;
            ui.progressBarModeCampainPanel = Ui("progressBarModeCampainPanel", progress).AddComponent<Image>();

            // The item tutorial, shown after the first kill; while it shows the player holds fire.
            manager.bgTutorialItem = Ui("bgTutorialItem", panels["modeCampainPanel"], false);
            manager.tutorialItem = Ui("tutorialItem", panels["modeCampainPanel"], false);
            manager.tutorialItem1 = Ui("tutorialItem1", manager.tutorialItem.transform, false);
            manager.tutorialItem2 = Ui("tutorialItem2", manager.tutorialItem.transform, false);
            // The first step's clip ends by letting an enemy shoot the player for sure, so that the heal has something to mend.
            manager.tutorialItem1.AddComponent<UIEffect>();
            manager.tutorialItem1.AddComponent<Animator>().AddClipEvent(0.5f, "OnEndTutorialItem");

            BuildTutorialClip(ui);

            // The gold counter at the top is a text that stops taking taps during a round.
            if (ui.goldPanel.GetComponent<Text>() == null) ui.goldPanel.AddComponent<Text>();

            ui.revivePanel.AddComponent<AudioSource>();
            ui.revivePanel.AddComponent<ReviveController>();

            // The holiday gift falls from above the middle of the field.
            GameObject gift = Prefab("GiftNoel");
            gift.tag = "Gift";
            gift.AddComponent<SpriteRenderer>();
            gift.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            var giftBox = gift.AddComponent<BoxCollider2D>();
            giftBox.size = new Vector2(0.8f, 0.8f);
            giftBox.isTrigger = true;
            gift.AddComponent<GiftNoel>();
            noel.giftNoelPrefab = gift;
            noel.prefabEffectGift = Effect("EffectGift");
            noel.minX = Child("minX", noel.transform, -2.5f, 5.5f).transform;
            noel.maxX = Child("maxX", noel.transform, 2.5f, 5.5f).transform;
        }

        /// <summary>
        /// UIManager.animTutorial plays once when the campaign panel shows: the hand (tay1) appears and pulls
        /// back, the release hand (tay0) shows and the bow fires; then UIEffect.EndTutorial hands over.
        /// </summary>
        static void BuildTutorialClip(UIManager ui)
        {
            GameObject clip = Ui("animTutorial", panels["modeCampainPanel"]);
            clip.AddComponent<UIEffect>();
            Animator animator = clip.AddComponent<Animator>();
            ui.animTutorial = animator;
            ui.tay0 = Ui("tay0", clip.transform, false);
            ui.tay1 = Ui("tay1", clip.transform, false);
            GameObject tay0 = ui.tay0, tay1 = ui.tay1;
            // The pull that takes the player's arrow from the tutorial spot (-6, -2) to the enemy's body at (6, -2).
            Vector3 start = new Vector3(-3f, 0f, 0f), pull = new Vector3(-3.79f, -1.29f, 0f);
            animator.AddClipEvent(0.5f, () => { tay1.transform.position = start; tay1.SetActive(true); });
            for (int i = 1; i <= 8; i++)
            {
                float t = i / 8f;
                animator.AddClipEvent(0.5f + 0.1f * i, () => tay1.transform.position = start + pull * t);
            }
            animator.AddClipEvent(1.5f, () => tay0.SetActive(true));
            animator.AddClipEvent(1.7f, () => { tay0.SetActive(false); tay1.SetActive(false); });
            animator.AddClipEvent(2.5f, "EndTutorial");
        }

        /// <summary>A stickman prefab facing right (scaleX 1) or left (-1), its root at the hip.</summary>
        static T Fighter<T>(string name, string tag, Vector3 position, float scaleX, GameObject bar, GameObject headShot, GameObject damageText, GameObject coin) where T : StickMan
        {
            GameObject root = Prefab(name);
            root.transform.localPosition = position;
            root.transform.localScale = new Vector3(scaleX, 1, 1);
            AudioSource audio = root.AddComponent<AudioSource>();
            T man = root.AddComponent<T>();
            var anim = root.AddComponent<StickManAnimation>();
            var outfit = root.AddComponent<AddOutfitStickMan>();
            Transform body = Child("Body", root.transform).transform;
            Child("Stand", root.transform, 0f, -2.45f).AddComponent<SpriteRenderer>();

            // The shield comes first, so an arrow meets it before the body.
            GameObject shield = Child("Shield", body, 0f, 0.2f);
            shield.tag = "Shield";
            shield.layer = BodyLayer;
            var shieldCircle = shield.AddComponent<CircleCollider2D>();
            shieldCircle.radius = 1.9f;
            shieldCircle.isTrigger = true;
            shield.AddComponent<Shield>().stickMan = man;
            Child("ShieldHit", shield.transform).AddComponent<ParticleSystem>();
            shield.SetActive(false);
            man.effectShield = shield;

            Transform chest = Child("Chest", body, 0f, 1.4f).transform;
            GameObject headParent = Child("HeadParent", chest);
            // The head is a circle; the torso hangs from the neck, the upper legs from the hip, the lower legs stand on the feet.
            Rigidbody2D head = Part(man, tag, "Head", headParent.transform, 0f, 0.45f, new Vector2(0.7f, 0f), 0f);
            Rigidbody2D torso = Part(man, tag, "Torso", chest, 0f, 0f, new Vector2(0.5f, 1.4f), -0.7f);
            Vector2 leg = new Vector2(0.4f, 1.27f);
            Rigidbody2D lUpper = Part(man, tag, "L_LegUpper", chest, -0.1f, -1.4f, leg, -0.635f);
            Rigidbody2D rUpper = Part(man, tag, "R_LegUpper", chest, 0.1f, -1.4f, leg, -0.635f);
            Rigidbody2D lLower = Part(man, tag, "L_LegLower", body, -0.3f, -2.3f, leg, 0.635f);
            Rigidbody2D rLower = Part(man, tag, "R_LegLower", body, 0.3f, -2.3f, leg, 0.635f);
            man.bodyPart = new[] { head, torso, lUpper, lLower, rUpper, rLower };
            anim.torso = chest;
            anim.L_LegUpper = lUpper.transform;
            anim.L_LegLower = lLower.transform;
            anim.R_LegUpper = rUpper.transform;
            anim.R_LegLower = rLower.transform;
            Set(anim, "speed", 0.3f);
            Set(anim, "speedAngle", 0.3f);
            man.headParent = headParent;

            // The bow arm aims from the shoulder at the bow; the drawing arm bends at the elbow.
            GameObject bowArm = Child("ArmToBowParent", chest, 0.3f, -0.2f);
            GameObject bowArmUpper = Child("ArmToBowUpper", bowArm.transform);
            GameObject bowArmLower = Child("ArmToBowLower", bowArm.transform, 0.4f, 0f);
            Bone(bowArmUpper.transform);
            Bone(bowArmLower.transform);
            GameObject lineArmLower = Child("ArmToLineBowLower", chest, 0.25f, -0.2f);
            GameObject lineArmUpper = Child("ArmToLineBowUpper", chest, -0.25f, -0.5f);
            Bone(lineArmLower.transform);
            Bone(lineArmUpper.transform);
            man.armToBowParent = bowArm;
            man.armToBowUpperParent = bowArmUpper;
            man.armToBowLowerParent = bowArmLower;
            man.armToLineBowUpperParent = lineArmUpper;
            man.armToLineBowLowerParent = lineArmLower;
            man.bowParent = Child("BowParent", chest, 0.3f, -0.2f);

            man.effectSmallFireParent = Child("effectSmallFireParent", chest, 0f, -0.7f).transform;
            man.effectDeadFireParent = Child("effectDeadFireParent", chest, 0f, -0.7f).transform;
            man.effectFreeze = Child("effectFreeze", chest, 0f, -0.7f);
            man.effectFreeze.SetActive(false);
            man.effectHeal = Child("effectHeal", chest, 0f, -0.7f).AddComponent<ParticleSystem>();
            man.audioSource = audio;
            man.prefabHealthBar = bar;
            man.prefabHeadShotTxt = headShot;
            man.prefabDamageGotTxt = damageText;
            man.prefabCoinEffect = coin;
            man.hp = 10f;
            man.speed = 1.5f;

            outfit.body = new[] { head.transform, torso.transform, bowArmUpper.transform, bowArmLower.transform, lineArmUpper.transform,
                lineArmLower.transform, lUpper.transform, lLower.transform, rUpper.transform, rLower.transform };
            outfit.spriteBody = Array.ConvertAll(new[] { head, lUpper, lLower, rUpper, rLower }, p => p.GetComponent<SpriteRenderer>());
            outfit.torsoSprite = new[] { torso.GetComponent<SpriteRenderer>() };
            return man;
        }

        /// <summary>
        /// A body part: a trigger collider tagged with its side (a box of the size, shifted along y, or a circle when the
        /// size has no height), on a Rigidbody2D held still until the fighter dies.
        /// </summary>
        static Rigidbody2D Part(StickMan man, string tag, string name, Transform parent, float x, float y, Vector2 size, float offsetY)
        {
            GameObject go = Child(name, parent, x, y);
            go.tag = tag;
            go.layer = BodyLayer;
            var rigid = go.AddComponent<Rigidbody2D>();
            rigid.constraints = RigidbodyConstraints2D.FreezeAll;
            Collider2D shape;
            if (size.y == 0)
            {
                var circle = go.AddComponent<CircleCollider2D>();
                circle.radius = size.x / 2;
                shape = circle;
            }
            else
            {
                var box = go.AddComponent<BoxCollider2D>();
                box.size = size;
                shape = box;
            }
            shape.offset = new Vector2(0f, offsetY);
            shape.isTrigger = true;
            go.AddComponent<BodyPart>().stickMan = man;
            go.AddComponent<SpriteRenderer>();
            return rigid;
        }

        /// <summary>An arm bone: a body that only moves once the fighter falls.</summary>
        static void Bone(Transform parent)
        {
            Child("Bone", parent).AddComponent<Rigidbody2D>().simulated = false;
        }

        static GameObject Child(string name, Transform parent, float x = 0f, float y = 0f)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, 0f);
            return go;
        }

        static GameObject Effect(string name)
        {
            GameObject effect = Prefab(name);
            effect.AddComponent<ParticleSystem>();
            return effect;
        }

        /// <summary>A text that rises and grows over a fighter, then goes back to its pool.</summary>
        static GameObject FloatingText(string name, string text)
        {
            GameObject go = Prefab(name);
            go.AddComponent<Text>().text = text;
            var tween = go.AddComponent<TweenUI>();
            tween.isScale = true;
            tween.timeTweenY = 0.5f;
            return go;
        }

        /// <summary>A bow prefab with its BowScript and its rig: the shaft turning around the centre, the string's anchors, the arrow and the hint dot.</summary>
        static GameObject BowPrefab(int i)
        {
            GameObject prefab = Prefab("Bow " + i);
            prefab.AddComponent<AudioSource>();
            BowScript bow = prefab.AddComponent<BowScript>();
            if (i == 0) MakeArrowPrefabs();
            Rigidbody2D rigid = prefab.AddComponent<Rigidbody2D>();
            rigid.simulated = false;
            Set(bow, "rigid", rigid);
            Set(bow, "centre", Child("Centre", prefab.transform).transform);
            GameObject shaft = Child("BowShaft", prefab.transform, 0.9f, 0f);
            shaft.AddComponent<SpriteRenderer>();
            bow.BowShaft = shaft;
            bow.TopAnchor = Child("TopAnchor", shaft.transform, 0f, 0.8f);
            bow.BottomAnchor = Child("BottomAnchor", shaft.transform, 0f, -0.8f);
            bow.MinDrawAnchor = Child("MinDrawAnchor", shaft.transform);
            bow.MaxDrawAnchor = Child("MaxDrawAnchor", shaft.transform, -0.7f, 0f);
            bow.armFollow = Child("ArmFollow", shaft.transform, 0.05f, 0f);
            bow.bowStringLineRenderer1 = Child("String", shaft.transform).AddComponent<LineRenderer>();
            bow.bowStringLineRenderer2 = Child("String2", shaft.transform).AddComponent<LineRenderer>();
            bow.Arrow = arrowPrefab;
            bow.hintFire = hintPrefab;
            bow.isAddItem = true;
            Set(bow, "maxAngle", 60f);
            Set(bow, "ratioPerForce", 6f);
            Set(bow, "maxForce", 5f);
            Set(bow, "diffYToTrippleArrow", 0.25f);
            Set(bow, "diffAngleToTrippleArrow", 2f);
            return prefab;
        }

        /// <summary>
        /// The arrow all bows shoot: it flies on its own gravity, its trigger box along the front of the shaft;
        /// child 0 the head, child 1 the shaft. The hint dot marks the predicted path.
        /// </summary>
        static void MakeArrowPrefabs()
        {
            arrowPrefab = Prefab("Arrow");
            arrowPrefab.tag = "Arrow";
            arrowPrefab.layer = ArrowLayer;
            Child("Head", arrowPrefab.transform, 1.2f, 0f).AddComponent<SpriteRenderer>();
            Child("Shaft", arrowPrefab.transform, 0.6f, 0f).AddComponent<SpriteRenderer>();
            var body = arrowPrefab.AddComponent<Rigidbody2D>();
            body.bodyType = RigidbodyType2D.Kinematic;
            body.simulated = false;
            var box = arrowPrefab.AddComponent<BoxCollider2D>();
            box.size = new Vector2(1f, 0.15f);
            box.offset = new Vector2(0.7f, 0f);
            box.isTrigger = true;
            arrowPrefab.AddComponent<AudioSource>();
            Arrow arrow = arrowPrefab.AddComponent<Arrow>();
            arrow.gravity = ArrowGravity;
            arrow.trailRenderer = arrowPrefab.AddComponent<TrailRenderer>();
            arrow.layerPlayerAndArrow = 1 << BodyLayer | 1 << ArrowLayer;
            Set(arrow, "timeReset", 2f);
            // The element effects ride on the arrow's head.
            arrow.effectFireArrow = Child("FireArrow", arrowPrefab.transform, 1.2f, 0f);
            arrow.effectFireArrow.AddComponent<ParticleSystem>();
            arrow.effectFireArrow.SetActive(false);
            arrow.effectIce = Child("IceArrow", arrowPrefab.transform, 1.2f, 0f);
            arrow.effectIce.SetActive(false);

            hintPrefab = Prefab("HintFire");
            hintPrefab.tag = "HintFire";
            hintPrefab.AddComponent<SpriteRenderer>();
        }
    }
}
