/*
 * Round-trip test of XML serialization, run when the form loads. It builds a Clientes graph with a
 * client type, one address, one phone and a locality, province and country chain, then serializes
 * it and shows the XML in the text box. It parses that text into a new XmlDocument and
 * deserializes it with a second serializer. AnalizeMyEntity_01 checks the result against the
 * values set in CreateMyEntity_01, so the two methods must change together. The entity is
 * persisted only when every check passes.
 */
using System;
using System.Windows.Forms;

using JA.Framework.Xml;
using JA.Framework.DTO;
using JA.Framework.BLL;

using System.Xml;

namespace TestUI.Main
{
	/// <summary>
	/// Summary description for Test.
	/// </summary>
	public class Test : System.Windows.Forms.Form
	{
		/// <summary>
		/// Fills the form and displays the serialized XML text.
		/// </summary>
		private System.Windows.Forms.TextBox txt;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Test()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Wired to the form's Load event in InitializeComponent.
		/// </summary>
		private void Test_Load(object sender, System.EventArgs e)
		{
			IEntity entity = CreateMyEntity_01 ();

			// The deserializer below gets the same "testui" argument, so change both together.
			JA.Framework.Xml.XmlSerializer xmlSerializer = new JA.Framework.Xml.XmlSerializer("testui");
			XmlElement node = xmlSerializer.Serialize(entity);

			// Takes the text of the whole owning document; after parsing, its root element is what
			// gets deserialized.
			string myDocumentAsText = node.OwnerDocument.InnerXml;
			this.txt.Text = myDocumentAsText;

			// Parsing from text instead of reusing node means the deserializer works on a separate
			// document built only from the XML text.
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(myDocumentAsText);
			XmlElement myElement = doc.DocumentElement;

			JA.Framework.Xml.XmlSerializer xmlDeserializer = new JA.Framework.Xml.XmlSerializer("testui");
			IEntity deserializedEntity = xmlDeserializer.Deserialize(myElement);
			
			string result = this.AnalizeMyEntity_01(deserializedEntity);

			// A null result means every check passed, and only then is the entity sent to
			// AnalizeAndPersistDTO.
			if (result == null)
			{
				BLLPersistent.AnalizeAndPersistDTO((IPersistent)deserializedEntity);
			}

			// Shows OK!! on success, otherwise the first mismatch message.
			MessageBox.Show(result == null ? "OK!!" : result);
		}

		private IEntity CreateMyEntity_01 ()
		{
			
			// Each DTO comes from GetDTO on the business object associated with its type, not from
			// a constructor.
			TestUI.DTO.Clientes cliente = (TestUI.DTO.Clientes)BLLFactory.Instance.GetAssociated(typeof(TestUI.DTO.Clientes)).GetDTO();
			TestUI.DTO.ClienteTipos tipoCliente = (TestUI.DTO.ClienteTipos)BLLFactory.Instance.GetAssociated(typeof(TestUI.DTO.ClienteTipos)).GetDTO();
			TestUI.DTO.Direcciones direccion = (TestUI.DTO.Direcciones)BLLFactory.Instance.GetAssociated(typeof(TestUI.DTO.Direcciones)).GetDTO();
			TestUI.DTO.Telefonos tel = (TestUI.DTO.Telefonos)BLLFactory.Instance.GetAssociated(typeof(TestUI.DTO.Telefonos)).GetDTO();
			TestUI.DTO.Localidades loc = (TestUI.DTO.Localidades)BLLFactory.Instance.GetAssociated(typeof(TestUI.DTO.Localidades)).GetDTO();
			TestUI.DTO.Provincias prov = (TestUI.DTO.Provincias)BLLFactory.Instance.GetAssociated(typeof(TestUI.DTO.Provincias)).GetDTO();
			TestUI.DTO.Paises pais = (TestUI.DTO.Paises)BLLFactory.Instance.GetAssociated(typeof(TestUI.DTO.Paises)).GetDTO();

			cliente.Apellido = "Quaridor";
			cliente.Nombre = "Melbetec";
			// Resulting graph: cliente has one address and a type; the address has one phone and a
			// locality, which leads to a province and then a country.
			cliente.Direcciones.Add(direccion);
			tipoCliente.Descripcion = "superclient";
			cliente.ClienteTipo = tipoCliente;
			direccion.Valor = "Calle Ejemplo 100";
			direccion.Telefonos.Add(tel);
			direccion.Localidad = loc;
			tel.Valor = "15-0000-0000";
			loc.Valor = "myLocalidad";
			loc.Provincia = prov;
			prov.Valor = "myProvincia";
			prov.Pais = pais;
			pais.Valor = "myPais";

			return cliente;

		}

		private string AnalizeMyEntity_01 (IEntity myEntity)
		{
			
			// Checks go from the root down to the leaves and return the first mismatch. A missing
			// link stops the walk before its children are read, so no null is dereferenced.
			if (myEntity == null) return "Error: la entidad devuelta es null";
			
			TestUI.DTO.Clientes cliente = myEntity as TestUI.DTO.Clientes;

			if (cliente == null) return "Error: la entidad deserializada no es un cliente";

			if (cliente.Apellido != "Quaridor") return "Error: el apellido no coincide";

			if (cliente.Nombre != "Melbetec") return "Error: el nombre no coincide";
			
			if (cliente.ClienteTipo == null) return "Error: no se ha deserializado el tipo de cliente";
			
			if (cliente.ClienteTipo.Descripcion != "superclient") return "Error: la descripción del tipo de cliente no coincide";
			
			// Exactly one address and one phone are expected, matching the single Add calls in
			// CreateMyEntity_01.
			if (cliente.Direcciones.Count != 1) return "Error: la cantidad de direcciones no coincide";

			TestUI.DTO.Direcciones direccion = cliente.Direcciones[0] as TestUI.DTO.Direcciones;

			if (direccion == null) return "Error: no se ha deserializado la dirección";

			if (direccion.Valor != "Calle Ejemplo 100") return "Error: la dirección no coincide";

			if (direccion.Telefonos.Count != 1) return "Error: la cantidad de teléfonos de la dirección no coincide";

			TestUI.DTO.Telefonos tel = direccion.Telefonos[0] as TestUI.DTO.Telefonos;
			
			if (tel == null) return "Error: no se ha deserializado el teléfono";

			if (tel.Valor != "15-0000-0000") return "Error: el teléfono de la dirección no coincide";
		
			TestUI.DTO.Localidades loc = direccion.Localidad;

			if (loc == null) return "Error: no se ha deserializado la localidad";

			if (loc.Valor != "myLocalidad") return "Error: la localidad no coincide";
			
			TestUI.DTO.Provincias prov = loc.Provincia;

			if (prov == null) return "Error: no se ha deserializado la provincia";

			if (prov.Valor != "myProvincia") return "Error: la provincia no coincide";
			
			TestUI.DTO.Paises pais = prov.Pais;

			if (pais == null) return "Error: no se ha deserializado el país";

			if (pais.Valor != "myPais") return "Error: el país no coincide";
		
			// Null signals success to Test_Load.
			return null;

		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code

		/// <summary>
		/// The Load handler wired at the end is what starts the round trip.
		/// </summary>
		private void InitializeComponent()
		{
			this.txt = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// txt
			// 
			this.txt.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txt.Location = new System.Drawing.Point(0, 0);
			this.txt.Multiline = true;
			this.txt.Name = "txt";
			this.txt.Size = new System.Drawing.Size(666, 339);
			this.txt.TabIndex = 0;
			// 
			// Test
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(666, 339);
			this.Controls.Add(this.txt);
			this.Name = "Test";
			this.Text = "Test";
			this.Load += new System.EventHandler(this.Test_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
