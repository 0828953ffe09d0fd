/*
 * Declares a callback taking an encrypt flag and bytes and returning bytes.
 */
namespace GooglePlayGames.BasicApi {

    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
