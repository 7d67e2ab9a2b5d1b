// The project's part that Unity's editor would hold: project settings, prefab assets and the scene
// builders, registered under the names the game loads.
using System;
using System.Collections.Generic;
using System.Reflection;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Setup resets the world, then declares layers, screen, frame step and starting mouse position. It
/// then builds the shared prefab assets and registers a builder for each scene name. LevelScene
/// reads ToolTipPrefab and Categories afterwards.
/// </summary>
public static class HostGame
{
    /// <summary>
    /// These layer numbers are declared with their names in Setup. Build.Box takes them as its
    /// layer argument, and the level's items bar is put on BlockingLayer.
    /// </summary>
    public const int FloorLayer = 8;
    public const int CarpetLayer = 9;
    public const int BlockingLayer = 10;

    /// <summary>
    /// This is null until Setup runs. Each time Setup runs it replaces this prefab, which the level
    /// canvas hands to every button that takes a toolTipPrefab.
    /// </summary>
    internal static GameObject ToolTipPrefab { get; private set; }

    /// <summary>
    /// The item table every level uses: categories in order, the last one holding only the final item.
    /// </summary>
    internal static List<CategoryDef> Categories { get; private set; }

    /// <summary>
    /// Starts from an empty world, so it may be called again (e.g. once per test).
    /// </summary>
    public static void Setup()
    {
        // The reset comes first. All later steps, including making prefab assets, happen after it,
        // so each call to Setup creates its own set.
        Engine.Reset();
        Engine.DeclareLayer(FloorLayer, "Floor");
        Engine.DeclareLayer(CarpetLayer, "Carpet");
        Engine.DeclareLayer(BlockingLayer, "BlockingLayer");
        // A 1920 x 1080 screen with three resolutions. The level UI is placed in pixel coordinates
        // within this size, so (1840, 1020) is near the top right.
        Engine.SetScreen(1920, 1080, new[]
        {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1600, height = 900 },
            new Resolution { width = 1920, height = 1080 }
        });
        // Sets a step of one sixtieth of a second per frame.
        Engine.FrameStep = 1f / 60f;
        // The mouse starts at the screen centre, which is half of 1920 x 1080.
        HostInput.MousePosition = new Vector3(960, 540, 0);

        ToolTipPrefab = Prefabs.NewToolTip();
        Categories = Prefabs.NewItemTable();

        Engine.RegisterScene("LevelLoaderScene", MenuScenes.BuildLevelLoader);
        Engine.RegisterScene("MainMenu", MenuScenes.BuildMainMenu);
        for (int level = 1; level <= 5; level++)
        {
            // A for-loop variable is shared by every pass of the loop. Copying it lets each lambda
            // keep its own number. Without the copy, all five lambdas would see the loop's final
            // value, 6.
            int number = level;
            Engine.RegisterScene("Level" + number, () => LevelScene.BuildLevel(number));
        }
    }
}

/// <summary>
/// One row of the item table. BuildLevelItems copies Items into a level's items field and
/// InitiallyAvailable into its initiallyAvailableItems field, unchanged. In this table every value
/// in InitiallyAvailable is less than the length of its own Items list; for example, Chairs has {0,
/// 1} with three items.
/// </summary>
internal sealed class SubCategoryDef
{
    public string Name;
    public List<Item> Items;
    public List<int> InitiallyAvailable;
}

/// <summary>
/// A named group of subcategories. BuildLevelItems turns each one into a child object, and the
/// level's category buttons use every category except the last.
/// </summary>
internal sealed class CategoryDef
{
    public string Name;
    public List<SubCategoryDef> SubCategories;
}

/// <summary>
/// Small helpers that do what the editor does: make objects, add components, fill serialized fields.
/// </summary>
internal static class Build
{
    /// <summary>
    /// DeclaredOnly limits each lookup to one type. Set walks the base types itself, because
    /// private fields of a base type are not found by looking them up on the derived type.
    /// </summary>
    private const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    /// <summary>
    /// Sets a serialized field as the inspector does: on the type or a base type, private included;
    /// an auto-property's backing field is found by the property's name.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            // The exact field name is tried first, then the auto-property backing-field name built
            // from that same name. The first type in the chain that has either one receives the
            // value.
            FieldInfo info = type.GetField(field, FieldFlags) ?? type.GetField("<" + field + ">k__BackingField", FieldFlags);
            if (info != null)
            {
                info.SetValue(target, value);
                return;
            }
        }
        // A misspelt field name throws here and names the type, so a wiring mistake shows up while
        // the scene is being built instead of as a null field later.
        throw new ArgumentException(target.GetType().Name + " has no field '" + field + "'");
    }

    public static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            // Passing false keeps the local transform, so the new object sits at its parent's
            // origin until a position is set.
            go.transform.SetParent(parent.transform, false);
        }
        return go;
    }

    public static GameObject Obj(string name, GameObject parent, Vector3 position)
    {
        GameObject go = Obj(name, parent);
        // The position is set after parenting and in world space, so it does not depend on where
        // the parent is.
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// A UI object at a screen position (a screen-space canvas: world position = pixels).
    /// </summary>
    public static GameObject Ui(string name, GameObject parent, float x, float y)
    {
        GameObject go = new GameObject(name);
        // The RectTransform is added before parenting and positioning.
        go.AddComponent<RectTransform>();
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        // A world position set on a screen-space canvas is in pixels. So children are given
        // absolute pixel coordinates rather than offsets; for example, a category button's image
        // object uses the same (80, y) as the button.
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    public static Image Img(GameObject go, string spriteName)
    {
        Image image = go.AddComponent<Image>();
        // A null name leaves the image with no sprite. Any other name makes a new sprite with that
        // name, which Show then prints.
        image.sprite = spriteName == null ? null : new Sprite { name = spriteName };
        return image;
    }

    public static TextMeshProUGUI Text(string name, GameObject parent, float x, float y, string text)
    {
        TextMeshProUGUI tmp = Ui(name, parent, x, y).AddComponent<TextMeshProUGUI>();
        tmp.text = text;
        return tmp;
    }

    /// <summary>
    /// An object with a box collider and a coloured renderer.
    /// </summary>
    public static GameObject Box(string name, GameObject parent, Vector3 position, Vector3 size, Color color, int layer = 0)
    {
        // The collider keeps its default centre, so the object's position is the centre of the box
        // unless the caller moves the centre, as the round wall does. Each box gets its own new
        // material.
        GameObject go = Obj(name, parent, position);
        go.layer = layer;
        BoxCollider collider = go.AddComponent<BoxCollider>();
        collider.size = size;
        go.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = name + "Material", color = color };
        return go;
    }

    public static List<Sprite> Sprites(params string[] names)
    {
        // Makes one new sprite for each name, keeping their order.
        List<Sprite> sprites = new List<Sprite>();
        foreach (string name in names)
        {
            sprites.Add(new Sprite { name = name });
        }
        return sprites;
    }
}

/// <summary>
/// Prefab assets: the tooltip and the furniture items.
/// </summary>
internal static class Prefabs
{
    /// <summary>
    /// The tooltip's root has a background image and the ToolTip component. Its child text object
    /// is assigned to the component's toolTipTextField.
    /// </summary>
    public static GameObject NewToolTip()
    {
        GameObject root = Engine.NewAsset("ToolTip");
        root.AddComponent<RectTransform>();
        Build.Img(root, "ToolTipBackground");
        ToolTip toolTip = root.AddComponent<ToolTip>();
        GameObject textObject = Engine.NewAsset("ToolTipText", root);
        textObject.AddComponent<RectTransform>();
        Build.Set(toolTip, "toolTipTextField", textObject.AddComponent<TextMeshProUGUI>());
        return root;
    }

    /// <summary>
    /// Four categories in table order. The last, Special, holds only TreasureChest, which is built
    /// with finalItem true. Clocks and Final have empty InitiallyAvailable lists.
    /// </summary>
    public static List<CategoryDef> NewItemTable()
    {
        Color wood = new Color(0.55f, 0.35f, 0.2f);
        Color darkWood = new Color(0.35f, 0.2f, 0.1f);
        Color fabric = new Color(0.6f, 0.3f, 0.5f);
        Color ceramic = new Color(0.85f, 0.85f, 0.8f);
        Color brass = new Color(0.8f, 0.6f, 0.3f);
        Color canvas = new Color(0.3f, 0.6f, 0.4f);
        Color glass = new Color(0.7f, 0.8f, 0.85f);
        Color wool = new Color(0.5f, 0.2f, 0.25f);
        Color gold = new Color(0.9f, 0.75f, 0.2f);

        return new List<CategoryDef>
        {
            Category("Furniture",
                Sub("Tables", new[] { 0 },
                    NewItem("Table", ItemSpecifications.ItemType.Universal, wood,
                        Part("Top", 2f, 0.2f, 1f, 0.8f), Part("Base", 1.5f, 0.8f, 0.5f, 0f)),
                    NewItem("Desk", ItemSpecifications.ItemType.Universal, darkWood,
                        Part("Top", 1.5f, 0.25f, 0.75f, 0.5f), Part("Base", 1.25f, 0.5f, 0.5f, 0f))),
                Sub("Chairs", new[] { 0, 1 },
                    NewItem("Chair", ItemSpecifications.ItemType.Floor, wood, Part("Body", 0.5f, 1f, 0.5f, 0f)),
                    NewItem("Stool", ItemSpecifications.ItemType.Floor, darkWood, Part("Body", 0.5f, 0.5f, 0.5f, 0f)),
                    NewItem("Armchair", ItemSpecifications.ItemType.Floor, fabric, Part("Body", 1f, 1f, 1f, 0f)))),
            Category("Decor",
                Sub("Vases", new[] { 0 },
                    NewItem("Vase", ItemSpecifications.ItemType.Universal, ceramic, Part("Body", 0.25f, 0.5f, 0.25f, 0f)),
                    NewItem("Lamp", ItemSpecifications.ItemType.Universal, brass,
                        Part("Shade", 0.5f, 0.25f, 0.5f, 0.5f), Part("Stand", 0.125f, 0.5f, 0.125f, 0f))),
                Sub("Paintings", new[] { 0 },
                    NewItem("Painting", ItemSpecifications.ItemType.Wall, canvas, WallPart("Frame", 1.25f, 0.75f, 0.0625f)),
                    NewItem("Mirror", ItemSpecifications.ItemType.Wall, glass, WallPart("Frame", 0.5f, 1.25f, 0.0625f))),
                Sub("Clocks", new int[0],
                    NewItem("Clock", ItemSpecifications.ItemType.Wall, darkWood, WallPart("Face", 0.5f, 0.5f, 0.125f)),
                    NewItem("Plate", ItemSpecifications.ItemType.Wall, ceramic, WallPart("Face", 0.375f, 0.375f, 0.0625f)))),
            Category("Carpets",
                Sub("Rugs", new[] { 0 },
                    NewItem("Rug", ItemSpecifications.ItemType.Carpet, wool, Part("Body", 2f, 0.03125f, 3f, 0f)),
                    NewItem("Mat", ItemSpecifications.ItemType.Carpet, fabric, Part("Body", 1f, 0.03125f, 0.5f, 0f)))),
            Category("Special",
                Sub("Final", new int[0],
                    NewItem("TreasureChest", ItemSpecifications.ItemType.Floor, gold, true, Part("Body", 1.25f, 0.75f, 0.75f, 0f))))
        };
    }

    /// <summary>
    /// The params array is copied into a new list.
    /// </summary>
    private static CategoryDef Category(string name, params SubCategoryDef[] subCategories)
    {
        return new CategoryDef { Name = name, SubCategories = new List<SubCategoryDef>(subCategories) };
    }

    /// <summary>
    /// Both arrays are copied into new lists, so each row owns its own lists.
    /// </summary>
    private static SubCategoryDef Sub(string name, int[] initiallyAvailable, params Item[] items)
    {
        return new SubCategoryDef { Name = name, Items = new List<Item>(items), InitiallyAvailable = new List<int>(initiallyAvailable) };
    }

    /// <summary>
    /// A part standing on the item's pivot plane: bottom at 'bottom', centred on the pivot in x and z.
    /// </summary>
    private static (string Name, Vector3 Center, Vector3 Size) Part(string name, float width, float height, float depth, float bottom)
    {
        // The centre's height is bottom plus half the height. For the Table, the Top (bottom 0.8,
        // height 0.2) is centred at 0.9 and spans 0.8 to 1.0, and the Base spans 0 to 0.8, so the
        // two parts stack with no gap.
        return (name, new Vector3(0, bottom + height / 2, 0), new Vector3(width, height, depth));
    }

    /// <summary>
    /// A wall item's part: the pivot is at its back, the body extends to local -z, starting a hair
    /// (WallGap) in front of the pivot so a slightly turned item on a wall does not reach into it.
    /// </summary>
    private static (string Name, Vector3 Center, Vector3 Size) WallPart(string name, float width, float height, float depth)
    {
        // For the Painting, with depth 0.0625, the centre is at z = -0.03125 - 0.02 = -0.05125, so
        // the body spans z from -0.08375 to -0.02.
        return (name, new Vector3(0, height / 2, -depth / 2 - WallGap), new Vector3(width, height, depth));
    }

    private const float WallGap = 0.02f;

    private static Item NewItem(string name, ItemSpecifications.ItemType type, Color color, params (string Name, Vector3 Center, Vector3 Size)[] parts)
    {
        // Every item made through this overload has FinalItem false; only TreasureChest uses the
        // other overload with true.
        return NewItem(name, type, color, false, parts);
    }

    private static Item NewItem(string name, ItemSpecifications.ItemType type, Color color, bool finalItem, params (string Name, Vector3 Center, Vector3 Size)[] parts)
    {
        // Every item asset gets the same set of components on its root. The manager components are
        // then linked to each other, using properties where they are exposed and Build.Set for
        // serialized fields.
        GameObject root = Engine.NewAsset(name);
        Item item = root.AddComponent<Item>();
        ItemSpecifications specifications = root.AddComponent<ItemSpecifications>();
        ItemCollisionsManager collisions = root.AddComponent<ItemCollisionsManager>();
        ItemRelationshipManager relationship = root.AddComponent<ItemRelationshipManager>();
        ItemBlocksManager blocks = root.AddComponent<ItemBlocksManager>();
        ItemMovementManager movement = root.AddComponent<ItemMovementManager>();
        ItemSurfaceManager surface = root.AddComponent<ItemSurfaceManager>();
        ItemVisualsManager visuals = root.AddComponent<ItemVisualsManager>();
        ItemIgnoreRaycastManager ignoreRaycast = root.AddComponent<ItemIgnoreRaycastManager>();
        ItemInstallationManager installation = root.AddComponent<ItemInstallationManager>();
        ItemPhysicsManager physics = root.AddComponent<ItemPhysicsManager>();

        item.ItemCollisionsManager = collisions;
        item.ItemRelationshipManager = relationship;
        item.ItemBlocksManager = blocks;
        item.ItemMovementManager = movement;
        item.ItemSurfaceManager = surface;
        item.ItemVisualsManager = visuals;
        item.ItemIgnoreRaycastManager = ignoreRaycast;
        item.ItemInstallationManager = installation;
        item.ItemSpecifications = specifications;
        item.FinalItem = finalItem;

        // The item type is stored only in the serialized field on ItemSpecifications.
        Build.Set(specifications, "itemType", type);

        Build.Set(collisions, "itemSpecifications", specifications);
        Build.Set(collisions, "itemBlocksManager", blocks);
        Build.Set(collisions, "itemInstallationManager", installation);
        Build.Set(collisions, "itemPhysicsManager", physics);

        relationship.Item = item;

        Build.Set(blocks, "itemCollisionsManager", collisions);
        Build.Set(blocks, "itemRelationshipManager", relationship);
        Build.Set(blocks, "itemVisualsManager", visuals);

        surface.Item = item;
        Build.Set(surface, "itemRelationshipManager", relationship);
        Build.Set(surface, "itemVisualsManager", visuals);
        Build.Set(surface, "itemBlocksManager", blocks);

        Build.Set(visuals, "item", item);
        Build.Set(visuals, "itemRelationshipManager", relationship);

        Build.Set(ignoreRaycast, "itemCollisionsManager", collisions);

        installation.Item = item;
        Build.Set(installation, "itemRelationshipManager", relationship);
        Build.Set(installation, "itemVisualsManager", visuals);
        Build.Set(installation, "itemIgnoreRaycastManager", ignoreRaycast);

        // A single material is shared by every part of the item, as each part's sharedMaterial, so
        // all parts show the same colour.
        Material material = new Material { name = name + "Material", color = color };
        foreach ((string partName, Vector3 center, Vector3 size) in parts)
        {
            // Each part is a child asset with a box collider, placed by the centre and size that
            // Part or WallPart computed, and a renderer.
            GameObject part = Engine.NewAsset(partName, root);
            BoxCollider collider = part.AddComponent<BoxCollider>();
            collider.center = center;
            collider.size = size;
            part.AddComponent<MeshRenderer>().sharedMaterial = material;
        }
        return item;
    }
}
