/// <summary>
/// LIFO stack of dcg items over Stack; Peek and Pop throw InvalidOperationException when it is
/// empty.
/// </summary>
internal class ItemStack
{
    private System.Collections.Stack stack = new System.Collections.Stack();

    public int Count
    {
        get
        {
            return stack.Count;
        }
    }

    public void Push(dcg item)
    {
        stack.Push(item);
    }

    public dcg Peek()
    {
        return (dcg)stack.Peek();
    }

    public dcg Pop()
    {
        return (dcg)stack.Pop();
    }
}
