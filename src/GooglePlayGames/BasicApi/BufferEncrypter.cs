namespace GooglePlayGames.BasicApi {
    using System;

    /// <summary>
    /// Delegate used to handle encrypting and decrypting of the SavedGameMetaData
    /// implementations.
    /// </summary>
    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
