/*
 * Keeps approval circuits and their steps as rows of a DataSet and saves that DataSet to an XML
 * file. CircuitsValidation holds a Circuits object and an Etapes object, and the caller fills
 * their properties before calling a method. Each method then copies those values into rows of the
 * "Circuits" or "Etapes" table. Adding, updating and deleting a circuit each rewrite the whole
 * file at XmlPath, so XmlPath must be set first. AddEtape only changes the table in memory.
 */
using System;
using System.Data;
using System.Linq;

namespace DalleTro
{
   internal class CircuitsValidation
    {
       /// <summary>
       /// Input for AddCircuit and UpdateCircuit; AddEtape reads c.guid from it.
       /// </summary>
       public Circuits c = new Circuits();
        /// <summary>
        /// Input for AddEtape; every step field is copied from here.
        /// </summary>
        public Etapes e = new Etapes();
        public string XmlPath = "";
        /// <summary>
        /// The new row gets a fresh Guid, and its creation date comes from today's date rather than
        /// from c.CreerLe.
        /// </summary>
        public void AddCircuit(ref System.Data.DataSet xmlData)
        {
            var table = xmlData.Tables["Circuits"];
            var row = table.NewRow();
            row["guid"] = Guid.NewGuid();
            row["NomCircuit"] = c.NomCircuit;
            row["Description"] = c.Description;
            row["CreerPar"] = c.CreerPar;
            // Stored as text in the current culture's short date format.
            row["CreerLe"] = System.DateTime.Today.ToShortDateString();
            

            table.Rows.Add(row);

            // FileMode.Create truncates any existing file, so the file ends up holding the whole
            // DataSet, not just the new row.
            System.IO.FileStream xmlSchemaFile = new System.IO.FileStream
            (XmlPath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);

            // Write DataSet to XML file.
            xmlData.WriteXml(xmlSchemaFile);

            // Close the file.
            xmlSchemaFile.Close();
        }
        public void UpdateCircuit(ref System.Data.DataSet xmlData,string Id)
        {
            var table = xmlData.Tables["Circuits"];
            // The match is a string comparison of the guid column against Id.
            var Row = table.AsEnumerable().Where(e => e.Field<string>("guid") == Id)
                                            .FirstOrDefault();
            Row["NomCircuit"]= c.NomCircuit;
            Row["Description"]= c.Description;
            // Commits the edited row so the table no longer marks it as modified before the write.
            table.AcceptChanges();
            System.IO.FileStream xmlSchemaFile = new System.IO.FileStream
            (XmlPath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);

            // Write DataSet to XML file.
            xmlData.WriteXml(xmlSchemaFile);

            // Close the file.
            xmlSchemaFile.Close();
        }
        public void DeleteCircuit(ref System.Data.DataSet xmlData,string Id)
        {
            // Steps are deleted before their circuit. ToList takes a snapshot first, so deleting
            // rows does not disturb the query being enumerated.
            xmlData.Tables["Etapes"].AsEnumerable()
                   .Where(c => c.Field<string>("Circuitid") ==Id)
                   .ToList()
                   .ForEach(row => row.Delete());
            // Delete only marks rows as deleted; the XML written below leaves them out.
            xmlData.Tables["Circuits"].AsEnumerable()
              .Where(c => c.Field<string>("guid") == Id)
              .ToList()
              .ForEach(row => row.Delete());
            System.IO.FileStream xmlSchemaFile = new System.IO.FileStream
            (XmlPath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);

            // Write DataSet to XML file.
            xmlData.WriteXml(xmlSchemaFile);

            // Close the file.
            xmlSchemaFile.Close();
        }
        /// <summary>
        /// Adds the row to the table but does not save the file, so the step reaches disk only when
        /// a later circuit method writes the DataSet.
        /// </summary>
        public void AddEtape(ref System.Data.DataSet xmlData)
        {
            var table = xmlData.Tables["Etapes"];
            var row = table.NewRow();
            row["CircuitId"] =c.guid;

            row["ActionHorsDelais"] = e.ActionHorsDelais;
            row["CircuitId"] = e.CircuitId;
            row["DelaiRelanceSuppleant"] = e.DelaiRelanceSuppleant;
            row["DelaiRelanceValidateur"] = e.DelaiRelanceValidateur;
            row["DernierDelai"] = e.DernierDelai;
            row["MailSuppleant"] = e.MailSuppleant;
            row["MailValidateur"] = e.MailValidateur;
            row["MobileSuppleant"] = e.MobileSuppleant;
            row["MobileValidateur"] = e.MobileValidateur;
            row["Numero"] = e.Numero;
            // The SMS alert columns take the Relance booleans from the step.
            row["AlerteSMSSuppleant"] = e.RelanceSMSSuppleant;
            row["AlerteSMSValidateur"] = e.RelanceSMSValidateur;
            row["Suppleant"] = e.Suppleant;
            row["Type"] = e.Type;
            row["Validateur"] = e.Validateur;
            
            table.Rows.Add(row);
        }
    }

    public class Circuits
    {

        public Guid guid { get; set; }
        public string NomCircuit { get; set; }
        public string Description { get; set; }
        public DateTime CreerLe { get; set; }
        public string CreerPar { get; set; }
    }
    public class Etapes
    {
        /// <summary>
        /// Kind of action a step asks of its validator, stored in the Type column.
        /// </summary>
        public enum TypeEtape
        {
            PourValidation,
            PourInformation,
            SignatureOTPSMS,
            SignatureOTPMail,
            SignatureManuscrite
        }

        /// <summary>
        /// What to do when a step's last delay passes, stored in ActionHorsDelais.
        /// </summary>
        public enum ActionHorsDelai
        {
            Annuler,
            Poursuivre
        }

        public Guid CircuitId { get; set; }
        public string Numero { get; set; }
        public TypeEtape Type { get; set; }
        public string Validateur { get; set; }
        public string MailValidateur { get; set; }
        public string MobileValidateur { get; set; }
        public bool RelanceSMSValidateur { get; set; }
        public string Suppleant { get; set; }
        public string MailSuppleant { get; set; }
        public string MobileSuppleant { get; set; }
        public bool RelanceSMSSuppleant { get; set; }
        public string DelaiRelanceValidateur { get; set; }
        public string DelaiRelanceSuppleant { get; set; }
        public string DernierDelai { get; set; }
        public ActionHorsDelai ActionHorsDelais { get; set; }
    }

}
