namespace JalvaTor.Framework.util
{
    /// <summary>
    /// Which page links a pager shows: a left block from the first page, a middle block around the
    /// current page and a right block up to the last page, with a separator where pages are left
    /// out between two blocks. Pages here are counted from 0, the current page from 1. When every
    /// page fits in the three blocks, the left block holds them all.
    /// </summary>
    public class PagerStrategy
    {
        private readonly int pageTotal;
        private readonly int leftSize;
        private readonly int middleSize;
        private readonly int middleFirst;
        private readonly int rightSize;

        public PagerStrategy(int currentPage, int pageTotal, int left, int middle, int right)
        {
            this.pageTotal = pageTotal < 0 ? 0 : pageTotal;
            if (this.pageTotal <= left + middle + right)
            {
                leftSize = this.pageTotal;
                middleFirst = this.pageTotal;
                return;
            }
            leftSize = left;
            middleSize = middle;
            rightSize = right;
            // The middle block is centred on the current page and kept between the other two.
            middleFirst = currentPage - 1 - middle / 2;
            if (middleFirst > this.pageTotal - right - middle)
            {
                middleFirst = this.pageTotal - right - middle;
            }
            if (middleFirst < left)
            {
                middleFirst = left;
            }
        }

        public int getPageTotal()
        {
            return pageTotal;
        }

        public int getLeftSize()
        {
            return leftSize;
        }

        public bool hasLeftSeparator()
        {
            return middleSize > 0 && middleFirst > leftSize;
        }

        public int getMiddleSize()
        {
            return middleSize;
        }

        public int getFirstNumberPageInMiddle()
        {
            return middleFirst;
        }

        public bool hasRightSeparator()
        {
            return middleSize > 0 && middleFirst + middleSize < getFirstNumberPageInRight();
        }

        public int getRightSize()
        {
            return rightSize;
        }

        public int getFirstNumberPageInRight()
        {
            return pageTotal - rightSize;
        }
    }
}
