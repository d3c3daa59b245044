/*
 * Three standalone checks on save helpers: the CRC-32 helper on bytes and on a file,
 * UniqueObjectManager's map from guids to objects, and a JSON round trip of SaveDataReference,
 * which writes assets as guids from the SaveDataBaseObject table and resolves them back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Mechanicus.Saves;
using Sirenix.Serialization;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SavesTests : EngineTest
    {
        [Fact]
        public void Crc32OfBytesAndOfFileIsTheStandardChecksumInLowercaseHex()
        {
            byte[] content = Encoding.ASCII.GetBytes("123456789");
            string file = Path.Combine(DataPath, "content.bin");
            File.WriteAllBytes(file, content);

            // For the ASCII digits 1 to 9, the standard CRC-32 check value is cbf43926; a missing
            // file gives null rather than an exception.
            Assert.Equal("cbf43926", Crc32Utils.GetCrc32(content));
            Assert.Equal("cbf43926", Crc32Utils.GetCrc32(file));
            Assert.Null(Crc32Utils.GetCrc32(Path.Combine(DataPath, "missing.bin")));
        }

        [Fact]
        public void UniqueObjectManagerMapsGuidsToObjectsAndBack()
        {
            GameObject door = new GameObject("Door");
            Guid guid = Guid.NewGuid();
            UniqueObjectManager manager = new GameObject("Unique").AddComponent<UniqueObjectManager>()
                .Set("uniqueObjectsData", new Dictionary<Guid, GameObject> { { guid, door } });

            Assert.Same(door, manager.GetData(guid));
            Assert.Equal(guid, manager.GetGuid(door));
            // Lookups by the empty guid or an unknown guid give null, and an unmapped object gives
            // the empty guid.
            Assert.Null(manager.GetData(Guid.Empty));
            Assert.Null(manager.GetData(Guid.NewGuid()));
            Assert.Equal(Guid.Empty, manager.GetGuid(new GameObject("Other")));
        }
    
        [Fact]
        public void SaveDataReferenceStoresAssetsByGuidAndFindsThemAfterLoading()
        {
            ScriptableObject shape = ScriptableObject.CreateInstance<ScriptableObject>();
            shape.name = "Shape";
            GameObject holder = new GameObject("SaveDataBase");
            // The holder stays inactive while its table is filled, so the component wakes with the
            // entry already in place.
            holder.SetActive(false);
            holder.AddComponent<SaveDataBaseObject>().Set("refObjects", new List<SaveDataBaseObject.RefObject>
            {
                new SaveDataBaseObject.RefObject { guid = "g-1", path = "Shapes/Shape", type = "RoomShape", refObj = shape }
            });
            holder.SetActive(true);

            // The serialized bytes carry the entry's guid, and reading them back yields the very
            // same ScriptableObject instance.
            byte[] bytes = SerializationUtility.SerializeValue(new SaveDataReference(new List<UnityEngine.Object> { shape }), DataFormat.JSON);
            SaveDataReference loaded = SerializationUtility.DeserializeValue<SaveDataReference>(new MemoryStream(bytes), DataFormat.JSON);

            Assert.Contains("g-1", Encoding.UTF8.GetString(bytes));
            Assert.Same(shape, Assert.Single(loaded.unityObjects));
            Assert.Equal("g-1", SaveDataBaseObject.GetRef(shape).guid);
            Assert.Null(SaveDataBaseObject.Get("unknown"));
        }
    }
}
