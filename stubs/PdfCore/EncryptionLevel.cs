// Stand-in for the PDF SDK writer's EncryptionLevel (the SDK family calls it EncryptionAlgorithm): how a
// document is encrypted.
internal enum EncryptionLevel
{
    None,
    RC4_40Bit,
    RC4_128Bit,
    AES_128Bit,
    AES_256Bit
}
