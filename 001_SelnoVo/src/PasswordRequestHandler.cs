// Asks for the password of an encrypted file.
internal delegate void PasswordRequestHandler(object sender, string fileName, ref string password);
