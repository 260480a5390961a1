// How the current image is found, by its place among all the pages' images (MoveFirst) or on the page chosen
// (SelectFrame).
internal enum FrameMode
{
	SequentialIndex,
	ByExtIndex
}
