using System;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Xunit;

namespace Tests
{
    // 001's small classes with a rule of their own: the RSA block cipher, the runtime directives and the
    // record builder's patches.
    public class PdfSmallClassesTests
    {
        [Fact]
        public void BlockTransformerEncryptsAndDecryptsWithRsaKeys()
        {
            var cipher = new BlockTransformer();
            Assert.Throws<InvalidOperationException>(() => cipher.Process(new byte[] { 1 }, 0, 1));

            var generator = new RsaKeyPairGenerator();
            generator.Init(new RsaKeyGenerationParameters(BigInteger.ValueOf(65537), new SecureRandom(), 512, 25));
            AsymmetricCipherKeyPair keys = generator.GenerateKeyPair();
            byte[] message = { 7, 42, 99, 200 };

            cipher.Initialize(true, keys.Public);
            byte[] encrypted = cipher.Process(message, 0, message.Length);
            Assert.NotEqual(message, encrypted);
            cipher.Initialize(false, keys.Private);
            Assert.Equal(message, cipher.Process(encrypted, 0, encrypted.Length));
        }

        public class DirectiveTarget
        {
            public class Part
            {
                public string Name { get; set; }
            }

            public int Width { get; set; }
            public string[] Tags { get; set; }
            public Part Child { get; } = new Part();
            public int Area { get; private set; }

            public void Resize(int width, int height)
            {
                Area = width * height;
            }
        }

        [Fact]
        public void ConfigApplierSetsPropertiesAndCallsMethodsOfTheNamedDirectives()
        {
            var target = new DirectiveTarget();
            using (var applier = new ConfigApplier(target))
            {
                applier.LoadText("{ 'Argument': [ { 'Big': { 'Width': 640, 'Tags': '[a, b]', 'Child.Name': 'x', 'Resize()': ['3', '4'] } },"
                    + " { 'Later': { 'Condition': ['Width > 0'], 'Width': 1 } } ] }");

                applier.ApplyNames("big, Later");
                Assert.Equal(640, target.Width);
                Assert.Equal(new[] { "a", "b" }, target.Tags);
                Assert.Equal("x", target.Child.Name);
                Assert.Equal(12, target.Area);

                // a directive with conditions is only marked active; an unknown one is an error
                Assert.Contains(applier.Data, section => section.Name == "Later" && section.IsActivated);
                Assert.Throws<ArgsException>(() => applier.ApplyNames("Missing"));
            }
        }

        [Fact]
        public void PacketBuilderPatchesBytesFromTheFirstToTheLast()
        {
            var packet = new PacketBuilder();
            packet.Append(new byte[] { 1, 2, 3, 4 });
            packet.WriteAt(new byte[] { 9 }, 0);
            packet.WriteAt(new byte[] { 7, 8 }, 2);
            Assert.Equal(new byte[] { 9, 2, 7, 8 }, packet.ToBytes());
            Assert.Throws<IndexOutOfRangeException>(() => packet.WriteAt(new byte[] { 5 }, 4));
        }

        [Fact]
        public void DisposableListStartsAfreshOnceAllItsItemsAreDisposed()
        {
            var list = new DisposableList<System.IO.MemoryStream>(new[] { new System.IO.MemoryStream(), new System.IO.MemoryStream() }, true);
            Assert.NotNull(list[1]);
            list.DisposeAll();
            var added = new System.IO.MemoryStream();
            list.Add(added);
            Assert.Same(added, list[0]);
        }
    }
}
