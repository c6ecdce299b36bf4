/*
 * Checks that each mapped model class survives a save and a reload against the test database
 * through the shared NHibernate session manager. RoundTrip saves one instance inside a
 * transaction, closes that session, and loads the row by identifier in a new session. The test
 * then compares a few properties of each reloaded copy with what was saved. One Arm from
 * StartTests.StoreArm is referenced by several models, so their many-to-one columns are checked
 * too.
 */
using System;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using NHibernate;
using Xunit;

namespace Carnet.Tests
{
    /// <summary>
    /// Every class the start maps is stored in the real database and read back.
    /// </summary>
    [Collection("database")]
    public class MappingTests
    {
        /// <summary>
        /// Taking TestDatabase ties the class to the shared database fixture; the body does not use
        /// it.
        /// </summary>
        public MappingTests(TestDatabase db)
        {
        }

        /// <summary>
        /// The id selector is called only after the commit, because the identifier is assigned when
        /// the model is saved. Closing the first session means Get cannot return the instance saved
        /// above, and NotSame confirms the copy was read back.
        /// </summary>
        private static T RoundTrip<T>(T model, Func<T, object> id) where T : class
        {
            NHibernateSessionManager manager = NHibernateSessionManager.Instance;
            ISession session = manager.GetSession();
            manager.BeginTransaction();
            session.Save(model);
            manager.CommitTransaction();
            manager.CloseSession();
            T stored = manager.GetSession().Get<T>(id(model));
            manager.CloseSession();
            Assert.NotNull(stored);
            Assert.NotSame(model, stored);
            return stored;
        }

        [Fact]
        public void EveryMappedClassIsStoredAndReadBack()
        {
            Arm arm = StartTests.StoreArm();

            // A 20000-character XmlContent checks that the column keeps long text whole; the
            // length is asserted below.
            Certificate certificate = RoundTrip(new Certificate
            {
                ReferenceNo = "RU/AB/26/0001", Status = 12, Arm = arm, Created = DateTime.Today,
                Issued = DateTime.Today, Expiration = DateTime.Today.AddYears(1), XmlContent = new string('x', 20000)
            }, m => m.Id);
            Assert.Equal("RU/AB/26/0001", certificate.ReferenceNo);
            Assert.Equal(20000, certificate.XmlContent.Length);
            // Ids are compared rather than references, because the loaded Arm is a different
            // object from the one stored.
            Assert.Equal(arm.Id, certificate.Arm.Id);
            Assert.Equal("Евро", RoundTrip(new Currency { Code = "EUR", Title = "Евро" }, m => m.Id).Title);
            Assert.Equal("Москва", RoundTrip(new Address { Town = "Москва" }, m => m.Id).Town);
            Assert.Equal("Иванов", RoundTrip(new Holder { LastName = "Иванов", Title = "ООО Ромашка" }, m => m.Id).LastName);
            Assert.Equal("ООО Вектор", RoundTrip(new Representative { Title = "ООО Вектор" }, m => m.Id).Title);
            Assert.Equal("{\\rtf1 b}", RoundTrip(new Usage { Title = "Выставка", TitleRtf = "{\\rtf1 b}" }, m => m.Id).TitleRtf);
            Assert.Equal("DE", RoundTrip(new Country { Title = "Германия", Code = "DE", TitleEn = "Germany" }, m => m.Id).Code);
            Assert.Equal("Русский", RoundTrip(new Language { Title = "Русский" }, m => m.Id).Title);
            Assert.Equal("Ноутбук", RoundTrip(new Product { Title = "Ноутбук" }, m => m.Id).Title);

            ArmSyncInfo sync = RoundTrip(new ArmSyncInfo { Arm = arm, LastChangeId = 42, SyncDate = DateTime.Today }, m => m.Id);
            Assert.Equal(42, sync.LastChangeId);
            Assert.Equal(arm.Id, sync.Arm.Id);
            // Assert.Equal compares the byte arrays element by element, so the reloaded content
            // must hold the same three bytes.
            Assert.Equal(new byte[] { 1, 2, 3 }, RoundTrip(new XsdSchema { FileName = "a.xsd", FileContent = new byte[] { 1, 2, 3 } }, m => m.Id).FileContent);
            Assert.Equal(3, RoundTrip(new ArmFileVersion { Arm = arm, FileName = "country.xml", Version = 3 }, m => m.Id).Version);
            UserProfile user = RoundTrip(new UserProfile { Login = "admin", Password = "secret", Arm = arm }, m => m.Id);
            Assert.Equal("secret", user.Password);
            ArmIcod icod = RoundTrip(new ArmIcod { Arm = arm, Icod = new byte[] { 60, 47, 62 }, Created = DateTime.Today, KeyExpiration = DateTime.Today }, m => m.Id);
            Assert.Equal(3, icod.Icod.Length);
        }
    }
}
