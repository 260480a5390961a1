// A hidden-string holder for ExtractionOptionsPanel: the code reads its texts from these members. The key that decodes
// them is not shipped, so each answers "" (what the decoder gives without its key).
internal static class Strings
{
    internal static readonly string A06991e29be844fceb433474102ef93a6 = "";
    internal static readonly string A177f468fe7ec4aa3a2f2c101e70bac7d = "";
    internal static readonly string A1dd08b3db2a840b1b4ac0bd0b047af99 = "";
    internal static readonly string A217104915de94103b4e993a14bc3d93d = "";
    internal static readonly string A2430ac2034d748b187cf8bc25880eaf4 = "";
    internal static readonly string A2b53c84511d14a828ca553ac44399b91 = "";
    internal static readonly string A2e472cc91fcb4540b3f841e8311d5185 = "";
    internal static readonly string A2f4ce16b36a94cc7ac6048fcd4d7290a = "";
    internal static readonly string A3c6295b394d948b6baba820eb248bdde = "";
    internal static readonly string A4782a602eb8a46a3b127101dc89c22e0 = "";
    internal static readonly string A4b8d7c0e937540c1976fac69b51a5512 = "";
    internal static readonly string A4d1cd024468042c598fb65a1dfa99789 = "";
    internal static readonly string A5e43fc77b07f4fd69fcc0b2a044e2067 = "";
    internal static readonly string A64cc62250b7d41f888e1edfff090c89c = "";
    internal static readonly string A6616f5d62fdd42eaa1c6257b24a973c8 = "";
    internal static readonly string A6efe8e0c1a2f4bb9a7b473d5c82a7c23 = "";
    internal static readonly string A73f4661036cb461c840c2ec06034b1da = "";
    internal static readonly string A7597e0170de849f59a21a57e41399f88 = "";
    internal static readonly string A76da8c440a5a4fe8906d698142c562b7 = "";
    internal static readonly string A76fcc4274d01469daab9a03c649bb316 = "";
    internal static readonly string A7c8206217d9549dca32101d0305b2eb6 = "";
    internal static readonly string A7e1cab402e084e6bab0f1319a15da5fe = "";
    internal static readonly string A8f0aeedf26274570b49ccfbda0afb354 = "";
    internal static readonly string A918dd54ed72943d5a177c605553d2721 = "";
    internal static readonly string A947c2f9a84de40708c9257a962f40ba4 = "";
    internal static readonly string A956c883fb77a411798462684177d1470 = "";
    internal static readonly string A9a54bd4db95c46b4bf25777347e024fb = "";
    internal static readonly string A9e4acfad448643419c88c696dcc9cc2a = "";
    internal static readonly string Aa7f51c16b8274ebf814e92804ca11091 = "";
    internal static readonly string Ab7f0b6174f524aa9b0f78b75a39892db = "";
    internal static readonly string Ab80fb86375d04e1693de6b68aec988bf = "";
    internal static readonly string Ac361e42614de4aaf9ecf2aa24404529a = "";
    internal static readonly string Ac662d2c4bfc34f7a80d686a3c7cbc10a = "";
    internal static readonly string Ac6bfd482c19042de8f130923afad30d3 = "";
    internal static readonly string Ac7d24b93c90944fea749108d062dc380 = "";
    internal static readonly string Ac91c99a931f24f4b9e517955fb817f33 = "";
    internal static readonly string Ad2269259e7894b618e1f3990b2afbe41 = "";
    internal static readonly string Adddba37b17e042c5b4a37410e332fee5 = "";
    internal static readonly string Ade4bf614761e4739afa97c906f26f212 = "";
    internal static readonly string Ae0646ba5690e451989af73de9fb6802b = "";
    internal static readonly string Ae5089f814eb349a48251ffa9cfa4267e = "";
    internal static readonly string Ae559ada76c4b43c2b81523ed95ea4c12 = "";
    internal static readonly string Ae6854a7a98ad47c38dfd91b1426a4a99 = "";
    internal static readonly string Af2c7e7c83a93479d95c7c44b75d1417d = "";
    internal static readonly string Af4f6198eb57445e6a6ff130f5bcc65f4 = "";
    internal static readonly string Af7e2320f58684345ad35a766d8cdd131 = "";
    internal static readonly string Af9b8fe55a4464ad381f00fc32c6d5dbf = "";
}
