/*
 * Holds the item catalogue as a ScriptableObject loaded lazily from Resources under
 * "ItemManagerAsset", which remote settings can replace with entries read from "itemCount" and
 * "item0" onward. It answers queries by type, maps engine objects to catalogue entries by type and
 * appearance, and joins the saved purchased objects to their entries. Each entry is a struct with
 * a '|'-separated text form used for the remote values.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemManagerAsset : ScriptableObject
{
    private static ItemManagerAsset _instance;
    #pragma warning disable
    [SerializeField]
    private Items[] _items = new Items[0];
    #pragma warning restore

    public static ItemManagerAsset Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Resources.Load<ItemManagerAsset>("ItemManagerAsset");
                // Subscribed only on first load, so there is one handler; each later remote update
                // replaces the whole instance.
                RemoteSettings.Updated += HandleRemoteUpdate;
                // Applied at once so cached remote values count on first access; if the resource
                // is missing but remote data exists, that remote instance is kept and the fallback
                // below is skipped.
                HandleRemoteUpdate();
                if (_instance == null)
                {
                    // Without resource or remote data the catalogue is empty.
                    _instance = CreateInstance<ItemManagerAsset>();
                }
            }
            return _instance;
        }
    }

    static void HandleRemoteUpdate()
    {
        // A missing version key reads as int.MaxValue, so remote items are used only when a
        // version of 1 or below is set.
        int version = RemoteSettings.GetInt("remoteSettingsVersion", int.MaxValue);
        if (version > 1)
        {
            return;
        }

        if (!RemoteSettings.HasKey("itemCount"))
        {
            return;
        }

        int count = RemoteSettings.GetInt("itemCount", 0);

        ItemManagerAsset localInstance = CreateInstance<ItemManagerAsset>();
        // An itemCount of 0 gives an empty catalogue that still replaces the local one.
        localInstance._items = new Items[count];
        for (int i = 0; i < count; i++)
        {
            string serialized = RemoteSettings.GetString("item" + i);
            // A malformed entry throws during parsing, before _instance is replaced.
            localInstance._items[i] = new Items(serialized);
        }
        _instance = localInstance;
    }

    public Items[] AllItems
    {
        get { return _items; }
    }

    public List<Items> GetAllItemsWithType(ItemType itemType)
    {
        List<Items> items = new List<Items>();
        foreach (Items item in _items)
        {
            if (item.ItemInnerType == itemType)
            {
                items.Add(item);
            }
        }

        return items;
    }

    public Items GetItem(DZ_RPG_Engine.RPGGameObject rpgGameObject)
    {
        foreach (Items item in _items)
        {
            // Type comes from ConvertToItemType and SubType is compared with Appearance.
            if (item.ItemInnerType == rpgGameObject.ConvertToItemType() && (item.SubType == rpgGameObject.Appearance))
            {
                return item;
            }
        }
        #pragma warning disable
        // When no entry matches, the first catalogue entry is returned.
        return _items[0];
        #pragma warning restore 
    }

    public List<Items> GetPurchasedItemsWithType(ItemType itemType)
    {
        List<Items> items = new List<Items>();
        // Each purchased object is mapped through GetItem, so an unmatched one counts as the first
        // entry under that entry's type.
        DZ_RPG_Engine.RPGGameObject[] allPurchased = GameData.GetGameData().GetPurchasedItems();
        foreach (var item in allPurchased)
        {
            var catalogueItem = GetItem(item);
            if (catalogueItem.ItemInnerType == itemType)
            {
                items.Add(catalogueItem);
            }
        }
        return items;
    }

    [System.Serializable]
    public struct Items
    {
        #pragma warning disable
        [SerializeField]
        private ItemType _itemInnerType;
        [SerializeField]
        private int _requiredRating;
        [SerializeField]
        private int _subType;
        [SerializeField]
        private string _itemName;
        [SerializeField]
        private int _price;
        #pragma warning restore


        /// <summary>
        /// Expects at least five '|'-separated fields in this order: type as an int, required
        /// rating, subtype, name, price; Serialize writes that order, so a name containing '|' does
        /// not read back the same.
        /// </summary>
        public Items(string serialized)
        {
            string[] arr = serialized.Split('|');
            _itemInnerType = (ItemType)int.Parse(arr[0]);
            _requiredRating = int.Parse(arr[1]);
            _subType = int.Parse(arr[2]);
            _itemName = arr[3];
            _price = int.Parse(arr[4]);
                       
        }

        public string Serialize()
        {
            return (int)_itemInnerType + "|" + _requiredRating + "|" + _subType + "|" + _itemName + "|" + _price;
            
        }

        public ItemType ItemInnerType
        {
            get { return _itemInnerType; }
        }

        public int RequiredRating
        {
            get { return _requiredRating; }
        }

        public int SubType
        {
            get { return _subType; }
        }

        public string ItemName
        {
            get
            {
                return _itemName;
            }
        }

        public int Price
        {
            get { return _price; }
        }
    }
}
