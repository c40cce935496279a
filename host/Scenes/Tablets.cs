// MainLevel's tablets, arches and the map's buttons (x 20..120).
// Arch i (TabletType i, i = 0..5) stands at x 30 + 15 i on the floor: its ArchLock trigger (also ArchZoneManager's
// collider i), msgPos, stand, tablet and glow sprites, found particle, and an ArchAura trigger of radius 5 around it.
// The arch's own transform is MapTeleport's destination and CanvasInventory's archway. Tablet pickup i lies 7.5 right
// of its arch, between the auras, so walking right finds each arch before its tablet. The map's buttons are
// "Arch 1".."Arch 6" (MapControl.TryTeleport(N - 1): arch N is TabletType N - 1) and "Close Map"; they answer while the
// map's parts are shown.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static TabletPickup[] pickups;

    static partial void Tablets()
    {
        pickups = new TabletPickup[6];
        var archLocks = new ArchLock[6];
        var archAuras = new ArchAura[6];
        var arches = new Transform[6];
        var zones = new Collider2D[6];
        var prefabs = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            var type = (TabletManager.TabletType)i;
            float x = 30f + 15f * i;

            GameObject tab = Build.Go("Tablet Pickup " + (i + 1), new Vector3(x + 7.5f, 0.8f, 0f));
            var circle = tab.AddComponent<CircleCollider2D>();
            circle.radius = 0.5f;
            circle.isTrigger = true;
            tab.AddComponent<MeshRenderer>();
            Sounds(tab, 1);
            pickups[i] = Build.Add<TabletPickup>(tab, "type", type);

            // The aura's collider comes first: a player put down in both (a continued game) enters the aura, then the lock.
            GameObject arch = Build.Go("Arch " + (i + 1), new Vector3(x, 0f, 0f));
            GameObject aura = Build.Go("Aura", new Vector3(0f, 1.5f), arch.transform);
            var ring = aura.AddComponent<CircleCollider2D>();
            ring.radius = 5f;
            ring.isTrigger = true;
            var box = arch.AddComponent<BoxCollider2D>();
            box.size = new Vector2(2f, 3f);
            box.offset = new Vector2(0f, 1.5f);
            box.isTrigger = true;
            var tablet = Build.Add<SpriteRenderer>(Build.Go("Tablet", new Vector3(0f, 3f), arch.transform));
            var glow = Build.Add<SpriteRenderer>(Build.Go("Glow", new Vector3(0f, 2.4f), arch.transform));
            tablet.enabled = glow.enabled = false;
            archLocks[i] = Build.Add<ArchLock>(arch, "type", type, "msgPos", Build.Go("MsgPos", new Vector3(0f, 4f), arch.transform).transform,
                "foundParticle", Ps("Found", arch.transform), "ArchStandPos", Build.Go("Stand", new Vector3(-0.5f, 0f), arch.transform).transform,
                "tablet", tablet, "tabletGlow", glow, "AudioSources", Sounds(arch, 2));
            archAuras[i] = Build.Add<ArchAura>(aura, "ar", archLocks[i], "AudioSources", Sounds(aura, 2));
            Build.Set(archLocks[i], "aura", archAuras[i]);
            arches[i] = arch.transform;
            zones[i] = box;

            prefabs[i] = Engine.Prefab("Moving Tablet " + (i + 1));
            prefabs[i].AddComponent<SpriteRenderer>();
            prefabs[i].AddComponent<MovingTablet>();
        }
        Build.Set(tabletManager, "aLock", archLocks, "aAura", archAuras);
        Build.Set(archZones, "archColliders", zones);
        Build.Set(mapTeleport, "ArchDestinations", arches);
        Build.Set(canvasInventory, "archways", arches);
        Build.Set(playerInfo, "tabs", prefabs);
        foreach (SpriteRenderer sr in Build.Get<SpriteRenderer[]>(doorMaster, "tablets")) sr.color = new Color(1f, 1f, 1f, 0f);

        MapControl map = mapControl;
        Image[] buttons = Build.Get<Image[]>(map, "Archways");
        for (int i = 0; i < 6; i++)
        {
            int n = i;
            Game.Click("Arch " + (i + 1), buttons[i], () => map.TryTeleport(n));
        }
        Game.Click("Close Map", Build.Get<Graphic>(map, "greyOut"), map.TryCloseMap);
    }
}
