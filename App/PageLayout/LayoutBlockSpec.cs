/*
 * Decides which block spec a style gets and holds the fixed layout values of one block.
 * CreateLayout reads the style's layout attribute, turns spill into reflow or relative by
 * comparing the container width with this block's width, and builds the matching spec. The getters
 * expose margins, edges and display, and width is derived from the two edges. Dv94fhIADAY checks
 * another spec field by field and logs the first difference it finds. Only when every field
 * matches does it hand the decision to the base comparison.
 */
using Resources; 
using N27Y9ckJ9XqADbE8nlF; 
using iAZ4VWknxlhqZECZBmm; 
using com.amazon.foundation.util.Internal; 
using com.amazon.topaz.Internal; 
using com.amazon.topaz.Internal.book; 
using com.amazon.topaz.Internal.layout; 
using com.amazon.topaz.styles; 
using com.mobipocket.common.log;

namespace PageLayout
{
    internal sealed partial class LayoutBlockSpec : BlockSpec
    {
        /// <summary>
        /// Chooses the block spec for a style: reflow and unknown layouts give a LayoutBlockSpec,
        /// relative a SpillBlockSpec.
        /// </summary>
        internal override BlockSpec CreateLayout(Container container, Style style, bool firstOption, bool secondOption, int spillValue)
        {
            // Holds 0 for reflow, 1 for relative and 2 for spill; 2 never reaches the switch
            // because it is resolved below.
            int layoutMode;
            
            // Reflow is tested first, so a style matching more than one layout value takes the
            // earliest match; a style with none falls back to reflow.
            if (style.hasAttribute(TopazStrings.STYLEATTRIB_LAYOUT, TopazStrings.STYLE_LAYOUT_REFLOW))
                layoutMode = 0;
            else if (style.hasAttribute(TopazStrings.STYLEATTRIB_LAYOUT, TopazStrings.STYLE_LAYOUT_RELATIVE))
                layoutMode = 1;
            else if (style.hasAttribute(TopazStrings.STYLEATTRIB_LAYOUT, TopazStrings.STYLE_LAYOUT_SPILL))
                layoutMode = 2;
            else
                layoutMode = 0;

            // Spill layout resolves by width: if the container is wider than this block it
            // reflows, otherwise it is laid out as relative.
            if (layoutMode == 2)
            {
                // The test is strict: with left 20 and right 300 this block is 280 wide, so a
                // container 281 wide reflows while one exactly 280 wide goes relative.
                if (container.GetBounds().width > getWidth())
                    layoutMode = 0;
                else
                    layoutMode = 1;
            }

            switch (layoutMode)
            {
                case 0:
                    return new LayoutBlockSpec(container, style, this, firstOption, secondOption);
                case 1:
                    // Only the relative path receives spillValue, and it does not get
                    // secondOption.
                    return new sBqikmkuaiwUp23FrH0.SpillBlockSpec(container, style, this, firstOption, spillValue);
                
                default:
                    // Not reachable with the modes set above; kept so any new mode has to be
                    // handled here.
                    throw new IllegalStateException();
            }
        } 

        public override int getBottomMargin()
        {
            return bottomMargin;
        } 

        public override int getDisplay()
        {
            return display;
        } 
        

        public override int getLeft()
        {
              return left;
        } 

        public override int getRight()
        {
              return right;
        } 

        public override int getTopMargin()
        {
            return topMargin;
        } 

        /// <summary>
        /// Width is derived from the edges, e.g. left 20 and right 300 give 280.
        /// </summary>
        public override int getWidth()
        {
            // No ordering of the edges is enforced here; the result is simply their difference,
            // which is negative when right is below left.
            return right - left;
        } 

        /// <summary>
        /// Compares every layout field with another spec and logs which one differs first; only if
        /// all match does the base comparison decide.
        /// </summary>
        internal override bool Dv94fhIADAY(BlockSpec spec)
        {
            // A null argument also fails this type test, so it is logged and rejected rather than
            // dereferenced.
            if (!(spec is LayoutBlockSpec))
            {
                Log.log(2, ResourceStrings.GetString(58668));
                return false;
            }

            LayoutBlockSpec other = (LayoutBlockSpec)spec;
            
            if (!StyleKey.ctMbKmSClN(other.StyleKey))
            {
                Log.log(2, ResourceStrings.GetString(58776));
                return false;
            }

            if (BlockType != other.BlockType)
            {
                Log.log(2, ResourceStrings.GetString(58888));
                return false;
            }

            if (!Geometry.CCybzhVrIH(other.Geometry))
            {
                Log.log(2, ResourceStrings.GetString(58994));
                return false;
            }
            
            
            // Each check returns at the first mismatch, so only one difference is logged per call
            // and later fields are not examined.
            if (display != other.display)
            {
                Log.log(2, ResourceStrings.GetString(59132));
                return false;
            }
            
            if (PaddingValue != other.PaddingValue)
            {
                Log.log(2, ResourceStrings.GetString(59234));
                return false;
            }

            if (ContentOffset != other.ContentOffset)
            {
                Log.log(2, ResourceStrings.GetString(59334));
                return false;
            }

            if (topMargin != other.topMargin)
            {
                Log.log(2, ResourceStrings.GetString(59430));
                return false;
            }

            if (bottomMargin != other.bottomMargin)
            {
                Log.log(2, ResourceStrings.GetString(59538));
                return false;
            }

            if (left != other.left)
            {
                Log.log(2, ResourceStrings.GetString(59652));
                return false;
            }

            if (right != other.right)
            {
                Log.log(2, ResourceStrings.GetString(59762));
                return false;
            }

            // Reached only when every local field matches; the base comparison then has the final
            // say.
            return base.Dv94fhIADAY(other);
        }
        

        /// <summary>
        /// All layout values are readonly, so they are fixed once the spec is constructed; the
        /// getters and the comparison read them directly.
        /// </summary>
        public readonly int BlockType;
        private readonly int bottomMargin;
        private readonly int display;
        public readonly int ContentOffset;
        public readonly int PaddingValue;
        private readonly int left;
        public readonly LayoutKey StyleKey;
        internal readonly GeometryType Geometry;
        private readonly int right;
        private readonly int topMargin;
        

        private class Initializer
        {
        }
    }
}
