// Stand-in for the PDF SDK writer's PageMode: what a viewer shows beside the pages when it opens the
// document (cayz: the bookmarks).
internal enum PageMode
{
    UseNone,
    cayz
}
