/* Data of the NetClient run: the SNMP credential of the stand-in printers and a general
   configuration that searches 127.0.0.2 to 127.0.0.5 (three stand-ins and a free address). */
INSERT INTO SNMP_CREDENTIAL (SNMPDESCRIPTION, COMMUNITY, SNMPVERSION) VALUES ('Padrão', 'public', 1);
INSERT INTO CONFIGURATION (CONFIGTYPE, INUSE, CREATEDATE, CONFIGDATA) VALUES (0, TRUE, CURRENT_TIMESTAMP,
  '{"CompanyKey":"EMPRESA-1","LinkServiceAddress":"/var/tmp/garnetec/LinkService","MinutesToSendAlert":0,"SNMPCredentialID":1,"SearchNewPrinters":true,"SearchPrintersInterval":1,"SearchPrintersIPRanges":[{"StartIP":"127.0.0.2","EndIP":"127.0.0.5"}],"PrintersFirstSearchCompleted":true}');
COMMIT;
