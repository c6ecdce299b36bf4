using System.Linq;
using JalvaTor.Carnet.action;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.util;
using Xunit;

namespace Carnet.Tests
{
    /// <summary>
    /// The reference lists (J15) opened as the main menu and the editor open them, on a
    /// database holding a few entries of each kind, and the rules they rest on.
    /// </summary>
    [Collection("database")]
    public class ReferenceListTests
    {
        public ReferenceListTests(TestDatabase db)
        {
        }

        /// <summary>Replaces every stored model of the kind with the given ones.</summary>
        internal static void Fill<T>(params T[] models)
        {
            NHibernateSessionManager manager = NHibernateSessionManager.Instance;
            manager.BeginTransaction();
            manager.GetSession().Delete("from " + typeof(T).Name);
            foreach (T model in models)
            {
                manager.GetSession().Save(model);
            }
            manager.CommitTransaction();
            manager.CloseSession();
        }

        [Theory]
        [InlineData(1, 0, "")]
        [InlineData(2, 9, "1 2 3 4 5 6 7 8 9")]
        [InlineData(1, 20, "1 2 3 4 5 6 … 18 19 20")]
        [InlineData(10, 20, "1 2 3 … 9 10 11 … 18 19 20")]
        [InlineData(16, 20, "1 2 3 … 15 16 17 18 19 20")]
        [InlineData(20, 20, "1 2 3 … 15 16 17 18 19 20")]
        public void PagerShowsTheEndsAndTheCurrentPageWithSeparatorsBetween(int page, int total, string links)
        {
            PagerStrategy pager = new PagerStrategy(page, total, 3, 3, 3);
            var shown = Enumerable.Range(0, pager.getLeftSize())
                .Concat(pager.hasLeftSeparator() ? new[] { -1 } : new int[0])
                .Concat(Enumerable.Range(pager.getFirstNumberPageInMiddle(), pager.getMiddleSize()))
                .Concat(pager.hasRightSeparator() ? new[] { -1 } : new int[0])
                .Concat(Enumerable.Range(pager.getFirstNumberPageInRight(), pager.getRightSize()));
            Assert.Equal(links, string.Join(" ", shown.Select(p => p < 0 ? "…" : (p + 1).ToString())));
            Assert.Equal(total, pager.getFirstNumberPageInRight() + pager.getRightSize());
        }

        [Fact]
        public void CountryFiltersKeepOnlyEnglishTitledAndMatchingCountries()
        {
            Fill(new Country { Title = "Германия", Code = "DE", TitleEn = "Germany" }, new Country { Title = "Абхазия", Code = "AB" },
                new Country { Title = "Гана", Code = "GH", TitleEn = "" });
            CountryListAction action = new CountryListAction();
            Assert.Equal(new[] { "Абхазия", "Гана", "Германия" }, action.getList().Select(c => c.Title));

            action.AddNotEmptyTitleEnFilter();
            action.find();
            Assert.Equal(new[] { "Германия" }, action.List.Select(c => c.Title));

            action.RemoveExpression("NotEmptyTitleEn");
            action.getExpression("Title").ExpValue = "ГЕР";
            action.find();
            Assert.Equal(new[] { "Германия" }, action.List.Select(c => c.Title));
            action.getExpression("Title").ExpValue = null;
            action.getExpression("Code").ExpValue = "h";
            action.find();
            Assert.Empty(action.List);
        }
    }
}
