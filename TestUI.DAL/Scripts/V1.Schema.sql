-- TestUI schema: one table per DTO, one link table ("OwnerId", "ItemId") per list property.
CREATE TABLE "ClienteTipos" ("Id" uuid PRIMARY KEY, "Descripcion" text, "EsDefault" boolean NOT NULL DEFAULT false);
CREATE TABLE "ClienteCategorias" ("Id" uuid PRIMARY KEY, "Descripcion" text, "EsDefault" boolean NOT NULL DEFAULT false);
CREATE TABLE "Clientes" ("Id" uuid PRIMARY KEY, "Codigo" text, "Nombre" text, "Apellido" text, "RazonSocial" text,
    "CUIT" text, "CUIL" text, "ClienteTipo" uuid, "ClienteCategoria" uuid);
CREATE TABLE "Clientes_Direcciones" ("OwnerId" uuid NOT NULL, "ItemId" uuid NOT NULL);
CREATE TABLE "Clientes_Telefonos" ("OwnerId" uuid NOT NULL, "ItemId" uuid NOT NULL);
CREATE TABLE "Clientes_EMails" ("OwnerId" uuid NOT NULL, "ItemId" uuid NOT NULL);
CREATE TABLE "Direcciones" ("Id" uuid PRIMARY KEY, "Valor" text, "Localidad" uuid);
CREATE TABLE "Direcciones_Telefonos" ("OwnerId" uuid NOT NULL, "ItemId" uuid NOT NULL);
CREATE TABLE "Telefonos" ("Id" uuid PRIMARY KEY, "Valor" text);
CREATE TABLE "EMails" ("Id" uuid PRIMARY KEY, "Valor" text);
CREATE TABLE "Paises" ("Id" uuid PRIMARY KEY, "Valor" text);
CREATE TABLE "Provincias" ("Id" uuid PRIMARY KEY, "Valor" text, "Pais" uuid);
CREATE TABLE "Localidades" ("Id" uuid PRIMARY KEY, "Valor" text, "Provincia" uuid);
CREATE TABLE "SysApplication" ("Id" uuid PRIMARY KEY, "Name" text, "Version" text);
CREATE TABLE "SysUsuarios" ("Id" uuid PRIMARY KEY, "UserName" text, "Password" text, "FirstName" text, "LastName" text,
    "IsSuperUser" boolean NOT NULL DEFAULT false);
CREATE TABLE "SysUsuarios_Roles" ("OwnerId" uuid NOT NULL, "ItemId" uuid NOT NULL);
CREATE TABLE "SysRoles" ("Id" uuid PRIMARY KEY, "Descripcion" text, "IsSuperRole" boolean NOT NULL DEFAULT false);
CREATE TABLE "SysRoles_RolesModulosRel" ("OwnerId" uuid NOT NULL, "ItemId" uuid NOT NULL);
CREATE TABLE "SysRolesModulosRel" ("Id" uuid PRIMARY KEY, "Rol" uuid, "Modulo" uuid,
    "EsVisible" boolean NOT NULL DEFAULT false, "EsSoloLectura" boolean NOT NULL DEFAULT false);
CREATE TABLE "SysModulos" ("Id" uuid PRIMARY KEY, "Descripcion" text);
CREATE TABLE "SysModulos_ModuloSysModulosDTO" ("OwnerId" uuid NOT NULL, "ItemId" uuid NOT NULL);
CREATE TABLE "SysModulosDTO" ("Id" uuid PRIMARY KEY, "Descripcion" text);
