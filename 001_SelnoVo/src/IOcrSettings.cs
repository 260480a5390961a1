// The OCR settings analyser's public face. Nothing calls through it, so it declares no member.
internal interface IOcrSettings
{
}
