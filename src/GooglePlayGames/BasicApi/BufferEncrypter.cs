namespace GooglePlayGames.BasicApi {
	/**
	 * A simple inteface for supporting buffer encryption.
	 */
	public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
