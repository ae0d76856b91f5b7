/*
 * Two naming conventions, each giving a regex that splits a member name into words and the
 * separator used to join them.
 */
namespace AutoMapper
{
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;
    [ComVisible(false)]
    public class PascalCaseNamingConvention : INamingConvention
    {
        /// <summary>
        /// A run of capitals ending at the end or before a capital-then-lowercase pair forms one
        /// word, so "HTMLParser" splits into "HTML" and "Parser", and "OrderId" into "Order" and
        /// "Id".
        /// </summary>
        private readonly Regex _splittingExpression = new Regex(@"(\p{Lu}+(?=$|\p{Lu}[\p{Ll}0-9])|\p{Lu}?[\p{Ll}0-9]+)");

        public Regex SplittingExpression { get { return _splittingExpression; } }

        public string SeparatorCharacter { get { return string.Empty; } }
    }

    [ComVisible(false)]
    public class LowerUnderscoreNamingConvention : INamingConvention
    {
        #region Members
        /// <summary>
        /// Matches runs of lowercase letters and digits, so "order_id" yields "order" and "id".
        /// </summary>
        private readonly Regex _splittingExpression = new Regex(@"[\p{Ll}0-9]+(?=_?)");
        #endregion

        #region Public Properties
        public Regex SplittingExpression { get { return _splittingExpression; } }
        public string SeparatorCharacter { get { return "_"; } }
        #endregion
    }
}
