/*
 * Reads a workstation key file from disk as XML into IcodInfo and writes what it names into the
 * stored workstation and its chamber, as new records or as updates. AddNewArm and UpdateArm both
 * go through Fill, so they copy the same fields. AddNewIcod then stores the key file's bytes as
 * the workstation's current key unless they already match it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Framework.manager
{
    /// <summary>
    /// The start-up steps that read the workstation key and record the workstation it names.
    /// </summary>
    public class StarterManager
    {
        private readonly ArmManager armManager = ArmManager.Instance;

        public IcodInfo LoadIcodFromDisk(string fullPath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(fullPath);
            return XmlParser.GetIcodInfo(doc);
        }

        /// <summary>
        /// The new chamber is created before the workstation that refers to it.
        /// </summary>
        public Arm AddNewArm(IcodInfo icodInfo, string version)
        {
            Arm arm = new Arm();
            arm.Belmevel = new Belmevel();
            Fill(arm, icodInfo, version);
            BelmevelManager.Instance.createModel(arm.Belmevel);
            return armManager.createModel(arm);
        }

        /// <summary>
        /// Expects arm.Belmevel to be set, since Fill writes the chamber's fields into it; both
        /// records are updated without validation.
        /// </summary>
        public Arm UpdateArm(Arm arm, IcodInfo icodInfo, string version)
        {
            Fill(arm, icodInfo, version);
            BelmevelManager.Instance.updateModelWithoutValidate(arm.Belmevel);
            return armManager.updateModelWithoutValidate(arm);
        }

        /// <summary>
        /// Records the key file for the stored workstation and makes it the current key; null
        /// when that key is already the current one.
        /// </summary>
        public ArmIcod AddNewIcod(IcodInfo icodInfo, string fullPath)
        {
            byte[] content = File.ReadAllBytes(fullPath);
            Arm arm = armManager.GetArm();
            // A byte-for-byte match with the current key's file means nothing changed, so no new
            // record is made.
            if (arm.ArmIcod != null && arm.ArmIcod.Icod != null && arm.ArmIcod.Icod.SequenceEqual(content))
            {
                return null;
            }
            ArmIcod armIcod = new ArmIcod();
            armIcod.Arm = arm;
            armIcod.Icod = content;
            armIcod.Created = DateTime.Now;
            armIcod.KeyExpiration = icodInfo.keyExpiration;
            // Setting IcodInfo here spares its getter from parsing Icod again.
            armIcod.IcodInfo = icodInfo;
            // The key is stored before the workstation is updated to point at it.
            new ArmIcodStore().createModel(armIcod);
            arm.ArmIcod = armIcod;
            armManager.updateModelWithoutValidate(arm);
            return armIcod;
        }

        private static void Fill(Arm arm, IcodInfo icodInfo, string version)
        {
            arm.Idx = icodInfo.armNr;
            arm.Version = version;
            arm.ArmVersion = version;
            // Version and ArmVersion both take the caller's version, while ArmFullVersion comes
            // from the running assembly.
            arm.ArmFullVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            arm.Belmevel.BelmevelNr = icodInfo.belmevelNrStr;
            arm.Belmevel.Title = icodInfo.belmevelName;
            arm.Belmevel.City = icodInfo.belmevelCity;
        }


        private class ArmIcodStore : OrmModelManager<ArmIcod>
        {
            public override Type getModelClass() { return typeof(ArmIcod); }
        }
    }
}
